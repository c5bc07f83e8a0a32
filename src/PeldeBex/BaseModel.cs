/*
 * Empty Start, Update and End hooks for a model subclass to override.
 */
namespace PeldeBex
{
    public class BaseModel
    {
        public virtual void Start()
        {

        }

        public virtual void Update()
        {

        }

        public virtual void End()
        {

        }
    }
}
