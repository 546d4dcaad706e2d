namespace CYMENEX.AspNetCore
{
    /// <summary>
    /// Contains extension methods that allow to create RichEdit control builders on the BuilderFactory base object instance.
    /// </summary>
    public static class BuilderFactoryRichEditExtensions
    {
        /// <summary>
        /// Creates a RichEdit extension builder object on the BuilderFactory base object instance.
        /// </summary>
        /// <param name="factory">A BuilderFactory object to extend.</param>
        /// <returns>A <see cref="RichEdit.RichEditBuilder"/> object that matches the parameters.</returns>
        public static RichEdit.RichEditBuilder RichEdit(this BuilderFactory factory)
        {
            // Only the HtmlHelper is taken from the factory. The builder gets no client-side name
            // here, so the overload below is needed when page script must find the control.
            return new RichEdit.RichEditBuilder(factory.HtmlHelper);
        }
        /// <summary>
        /// Creates a RichEdit extension builder object on the BuilderFactory base object instance.
        /// </summary>
        /// <param name="factory">A BuilderFactory object to extend.</param>
        /// <param name="name">The client-side name of the RichEdit extension.</param>
        /// <returns>A <see cref="RichEdit.RichEditBuilder"/> object that matches the parameters.</returns>
        public static RichEdit.RichEditBuilder RichEdit(this BuilderFactory factory, string name)
        {
            // The name is passed on as the client-side name. No check for null or duplicates is
            // made here, so two builders given one name on a page are not told apart.
            return new RichEdit.RichEditBuilder(factory.HtmlHelper, name);
        }
    }
}
