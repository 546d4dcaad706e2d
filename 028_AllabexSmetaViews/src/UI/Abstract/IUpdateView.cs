namespace Allabex.Smeta.Views.UI.Abstract
{
    /// <summary>
    /// CompleteUpdate signals the view that an update has finished.
    /// </summary>
    public interface IUpdateView
    {
        /// <summary>
        /// Завершить обновление
        /// </summary>
        void CompleteUpdate();
    }
}
