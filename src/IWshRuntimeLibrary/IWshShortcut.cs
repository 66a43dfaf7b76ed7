namespace IWshRuntimeLibrary {
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security;
    
    
    
    /// <summary>
    /// Calls bind through IDispatch by DispId, so each DispId must match the shell's shortcut
    /// object; member order does not matter.
    /// </summary>
    [ComImport, TypeIdentifier, DefaultMember("FullName"), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut {
        //
        // Summary:
        //     Gets or sets the target description for the shortcut.
        //
        // Returns:
        //     Returns the target description for the shortcut.
        string Description {
            [DispId(1001)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1001)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        //
        // Summary:
        //     Gets or sets the path for the shortcut target.
        //
        // Returns:
        //     Returns the path for the shortcut target.
        string TargetPath {
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1005)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Property changes stay in memory until Save writes the shortcut file.
        /// </summary>
        [DispId(2001)]
        void Save();
    }
}
