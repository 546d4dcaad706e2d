/*
 * Nodes call this to add entries identified by special folder, path, Guid or shell item, each with
 * a tag and an auto-expand flag. GetService asks for a service by reference type.
 */
using CYMENEX.Dialogs.Core.Items;

using System;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public interface INodeVisitor
    {
        void AddNode(Environment.SpecialFolder specialFolder, object tag, bool autoExpand);
        void AddNode(string path, object tag, bool autoExpand);
        void AddNode(Guid guid, object tag, bool autoExpand);
        void AddNode(ShellItem @object, object tag, bool autoExpand);
        TService GetService<TService>() where TService : class;
    }
}
