/*
 * Empty Start, Update and End hooks for a view subclass to override.
 */
namespace PeldeBex
{
    public class BaseView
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
