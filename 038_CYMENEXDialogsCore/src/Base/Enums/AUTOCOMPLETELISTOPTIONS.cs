namespace CYMENEX.Dialogs.Core.Base.Enums
{
    /// <summary>
    /// Values that contain AutoComplete options for a call to IACList.Expand.
    /// </summary>
    internal enum AUTOCOMPLETELISTOPTIONS
    {
        /// <summary>
        /// No options selected.
        /// </summary>
        ACLO_NONE = 0, 

        /// <summary>
        /// Include the current working directory.
        /// </summary>
        ACLO_CURRENTDIR = 0x00000001,  

        /// <summary>
        /// Include the My Computer folder.
        /// </summary>
        ACLO_MYCOMPUTER = 0x00000002,  
        
        /// <summary>
        /// Include the Desktop folder.
        /// </summary>
        ACLO_DESKTOP = 0x00000004,  
        
        /// <summary>
        /// Include the favorite links folder.
        /// </summary>
        ACLO_FAVORITES = 0x00000008,  
        
        /// <summary>
        /// Include only file system objects.
        /// </summary>
        ACLO_FILESYSONLY = 0x00000010,  
        
        /// <summary>
        /// Include only directories.
        /// </summary>
        ACLO_FILESYSDIRS = 0x00000020, 
          
        /// <summary>
        /// Include known folders.
        /// </summary>
        ACLO_VIRTUALNAMESPACE = 0x00000040,
    }
}
