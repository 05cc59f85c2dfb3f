/*
 * Walks a library folder tree depth-first and adds to an XML document builder every
 * sender-receiver and client-server interface whose data elements or operations use only
 * non-structured typed values. It also adds each folder that holds such an interface at any depth.
 * Each call passes its own tree path down, so entries are placed under slash-joined folder names.
 * A folder is written under its parent's path only after its own interfaces and subfolders, and
 * only if something beneath it qualified.
 */
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Components.AutomationFacade;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation
{
    /// <summary>
    /// Provides searching for valid interfaces in given folder
    /// and adding founded interfaces into Xml builder
    /// </summary>
    internal static class InterfaceSearcher
    {
        /// <summary>
        /// Appends valid interfaces into given document builder
        /// </summary>
        /// <param name="path">Path to current library folder</param>
        /// <param name="folder">Library folder</param>
        /// <param name="docBuilder">Document builder</param>
        /// <returns>Returns true if valid interface was found, false otherwise</returns>
        public static bool FindInterfaces(string path, ILibraryFolder folder,
                                                 XmlDocBuilder docBuilder)
        {
            if (folder == null)
                return false;

            // Child entries go under the folder's own path; for example path "Lib" and folder
            // "Ifs" give "Lib/Ifs", while a top-level call with a null or empty path drops the
            // leading slash and gives just "Ifs".
            string currentTreePath = path + '/' + folder.Name;
            if (String.IsNullOrEmpty(path))
                currentTreePath = folder.Name;
            
            // Becomes true once an interface here or in any subfolder is added, and then decides
            // whether this folder itself is written.
            bool foundInterface = false;

            if (folder.SenderReceiverInterfaces.Count > 0)
                foreach (var intf in folder.SenderReceiverInterfaces.Elements)
                {
                    if (IsValidInterface(intf))
                    {
                        BaseElement element = (intf as AutomationEntityBase).EntityObject;
                        docBuilder.AddElement(new TreePath(currentTreePath),
                                            element, intf.Name,
                                            new Dictionary<string, string> { { "Name", intf.Name } });
                        foundInterface = true;
                    }
                }

            if (folder.ClientServerInterfaces.Count > 0)
                foreach (var intf in folder.ClientServerInterfaces.Elements)
                {
                    if (IsValidInterface(intf))
                    {
                        BaseElement element = (intf as AutomationEntityBase).EntityObject;
                        docBuilder.AddElement(new TreePath(currentTreePath),
                                            element, intf.Name,
                                            new Dictionary<string, string> { { "Name", intf.Name } });
                        foundInterface = true;
                    }
                }
            
            foreach (var folderChild in folder.Folders.Elements)
            {
                // The compound |= still evaluates the right side, so every subfolder is searched
                // and its interfaces added even after a match was already found at this level.
                foundInterface |= FindInterfaces(currentTreePath, folderChild, docBuilder);
            }
            
            // The folder goes under the parent path rather than its own, and after its contents,
            // so branches without valid interfaces never appear in the document.
            if (foundInterface)
            {
                BaseElement element = (folder as AutomationEntityBase).EntityObject;
                docBuilder.AddElement(new TreePath(path),
                                        element, folder.Name,
                                        new Dictionary<string, string> { { "Name", folder.Name } });
            }

            return foundInterface;
        }

        private static bool IsValidInterface(ISenderReceiverInterfaceType intfType)
        {
            // Starts true, so an interface with no data elements counts as valid; a single element
            // that has no type or whose type has struct members makes it invalid.
            bool result = true;
            
            foreach (IDataElementPart dataElement in intfType.DataElements.Elements)
                result &= dataElement.Type != null && dataElement.Type.StructElements.Count == 0;

            return result;
        }

        private static bool IsValidInterface(IClientServerInterfaceType intfType)
        {
            bool result = true;

            // Every operation needs exactly one argument that is not InOut and has a type without
            // struct members; an operation with two In arguments fails, and an interface with no
            // operations passes.
            foreach (IOperationPart operation in intfType.Operations.Elements)
                result &= operation.Arguments.Count == 1 &&
                          operation.Arguments.Elements[0].ArgumentMode != ArgumentMode.InOut &&
                          operation.Arguments.Elements[0].Type != null &&
                          operation.Arguments.Elements[0].Type.StructElements.Count == 0;

            return result;
        }
    }
}
