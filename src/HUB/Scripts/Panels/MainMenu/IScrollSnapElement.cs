namespace HUB.Scripts.Panels.MainMenu
{
    /// <summary>
    /// A page of the main menu scroll snap, told when it comes into view.
    /// </summary>
    public interface IScrollSnapElement
    {
        void OnScrollSnapElementSelected();
    }
}
