/*
 * Defines one enum of twelve icon identifiers with no explicit values.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using CatchFileII.Properties;
using ShellFileOperation;
using RichTextBoxPrintCtrl;

namespace CatchFileII
{
    /// <summary>
    /// Members get implicit values 0 to 11 in declaration order, so inserting or reordering members
    /// shifts the number of every later member.
    /// </summary>
    public enum TreeCtrlIcon
    {
        Icon_FolderNew,
        Icon_Folder,
        Icon_FolderRemoved,
        Icon_Hd,
        Icon_HdNew,
        Icon_File,
        Icon_FileRemoved,
        Icon_Unknown,
        Icon_FolderOpened,
        Icon_FolderSelected,
        Icon_FileSelected,
        Icon_Mycon,
    };
}
