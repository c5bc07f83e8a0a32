namespace PeldeBex
{
    /// <summary>
    /// Passes Start, Update and End on to the model and the view that the subclass sets; either
    /// may still be null.
    /// </summary>
    public class BaseController
    {
        protected BaseModel _model;

        protected BaseView _view;

        public virtual void Start()
        {
            _model?.Start();
            _view?.Start();
        }

        public virtual void Update()
        {
            _model?.Update();
            _view?.Update();
        }

        public virtual void End()
        {
            _model?.End();
            _view?.End();
        }

        public void Dispose()
        {
            _model = null;
            _view = null;
        }
    }
}
