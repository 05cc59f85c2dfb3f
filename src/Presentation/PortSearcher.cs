/*
 * Builds a document tree that runs from a basic-software component down through ports, interfaces,
 * data elements or operations, and operation arguments. A node is added only when its subtree
 * contains at least one added leaf. The AppendToList overloads call one another a level down, each
 * passing its extended slash path. A parent is written to the builder only after a child returns
 * true. Ports pass only if their interface's library element is in the filter list given to the
 * constructor, or if that list is empty. Every added node is also recorded in EntityMap, keyed by
 * its underlying element, so document entries can be mapped back to automation objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Entities.EntityFoundation.Collections;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation
{
    /// <summary>
    /// One instance holds a single builder and map, so repeated AppendToList calls accumulate into
    /// the same document and map.
    /// </summary>
    class PortSearcher
    {
        #region Constructors

        public PortSearcher(IEnumerable<InterfaceType> interfaces,
                            XmlDocBuilder docBuilder)
        {
            // The filter is copied into a new list, so later changes to the caller's sequence do
            // not change which interfaces match.
            this.interfaces = new List<InterfaceType>(interfaces);
            this.docBuilder = docBuilder;
            this.entityMap = new Dictionary<IBaseElement, IAutomationBase>();
        }

        #endregion // Constructors

        #region Properties

        public Dictionary<IBaseElement, IAutomationBase> EntityMap
        {
            get { return this.entityMap; }
        }

        #endregion // Properties

        #region Methods

        /// <summary>
        /// A null component, or one of any other kind, adds nothing. The component is written at
        /// sourcePath while its ports go one level below: "Root/Swcs" with component "Io" puts
        /// ports under "Root/Swcs/Io".
        /// </summary>
        public void AppendToList(string sourcePath, IAtomicSoftwareComponentValue atomicSwcValue)
        {
            if (atomicSwcValue != null && atomicSwcValue.Kind == BasicSoftwareComponent.BasicSwComponent)
            {
                bool hasContent = false;
                string path = sourcePath + "/" + atomicSwcValue.Name;

                foreach (var portValue in atomicSwcValue.Ports.Elements)
                {
                    // The |= keeps visiting every port after the first hit, so all qualifying
                    // ports are added.
                    hasContent |= this.AppendToList(path, portValue);
                }

                if (hasContent)
                {
                    AddElementToDoc(atomicSwcValue, sourcePath, atomicSwcValue.Name);
                }
            }
        }

        public bool AppendToList(string sourcePath, IPortValue portValue)
        {
            if (portValue != null && portValue.Interface != null)
            {
                bool hasContent = false;
                string path = sourcePath + "/" + portValue.Name;
                // Matching uses the library element linked from the port's interface value rather
                // than the port's interface object itself.
                LibraryElement libraryElt = ((portValue.Interface as AutomationEntityBase).EntityObject as InterfaceValue).LibraryElementLink;
                // An empty filter admits every interface; otherwise the library element must be
                // one of the listed types.
                if (this.interfaces == null || this.interfaces.Count == 0 ||
                    OwnedMembersExtension.Contains(this.interfaces, libraryElt))
                {
                    // Interfaces of any other kind leave hasContent false, so the port is not
                    // added.
                    if (portValue.Interface is ISenderReceiverInterfaceValue)
                    {
                        hasContent |= this.AppendToList(path, portValue.Interface as ISenderReceiverInterfaceValue);
                    }
                    else if (portValue.Interface is IClientServerInterfaceValue)
                    {
                        hasContent |= this.AppendToList(path, portValue.Interface as IClientServerInterfaceValue);
                    }
                }

                if (hasContent)
                {
                    this.AddElementToDoc(portValue, sourcePath, portValue.Name);
                }

                return hasContent;
            }
            return false;
        }

        public bool AppendToList(string sourcePath, ISenderReceiverInterfaceValue interfaceValue)
        {
            if (interfaceValue != null)
            {
                bool hasContent = false;
                string path = sourcePath + "/" + interfaceValue.Name;

                foreach (var dataElementValue in interfaceValue.DataElements.Elements)
                {
                    hasContent |= this.AppendToList(path, dataElementValue);
                }

                if (hasContent)
                {
                    this.AddElementToDoc(interfaceValue, sourcePath, interfaceValue.Name);
                }
                
                return hasContent;
            }
            return false;
        }

        public bool AppendToList(string sourcePath, IClientServerInterfaceValue interfaceValue)
        {
            if (interfaceValue != null)
            {
                bool hasContent = false;
                string path = sourcePath + "/" + interfaceValue.Name;

                IOperationArgumentValues operationArguments;
                foreach (var operationValue in interfaceValue.Operations.Elements)
                {
                    operationArguments = operationValue.Arguments;
                    // Only required operations with exactly one argument are descended into; all
                    // others leave nothing in the document.
                    if (operationValue.IsRequired && operationArguments != null &&
                        operationArguments.Count == 1)
                    {
                        hasContent |= this.AppendToList(path, operationValue);
                    }
                }

                if (hasContent)
                {
                    this.AddElementToDoc(interfaceValue, sourcePath, interfaceValue.Name);
                }

                return hasContent;
            }
            return false;
        }

        /// <summary>
        /// Data elements and arguments are leaves: a non-null one is always added and returns true,
        /// which is what makes its ancestors appear.
        /// </summary>
        public bool AppendToList(string sourcePath, IDataElementValue dataElementValue)
        {
            if (dataElementValue != null)
            {
                this.AddElementToDoc(dataElementValue, sourcePath, dataElementValue.Name);
                return true;
            }
            return false;
        }

        public bool AppendToList(string sourcePath, IOperationValue operationValue)
        {
            if (operationValue != null)
            {
                bool hasContent = false;
                string path = sourcePath + "/" + operationValue.Name;

                foreach (var argumentValue in operationValue.Arguments.Elements)
                {
                    hasContent |= this.AppendToList(path, argumentValue);
                }

                if (hasContent)
                {
                    this.AddElementToDoc(operationValue, sourcePath, operationValue.Name);
                }
                
                return hasContent;
            }
            return false;
        }

        public bool AppendToList(string sourcePath, IOperationArgumentValue argument)
        {
            if (argument != null)
            {
                this.AddElementToDoc(argument, sourcePath, argument.Name);
                return true;
            }
            return false;
        }

        #endregion // Methods

        private void AddElementToDoc(IAutomationBase element, string path, string name)
        {
            // The element must be an AutomationEntityBase; its entity object serves as both the
            // document element and the map key.
            BaseElement baseElement = (element as AutomationEntityBase).EntityObject;
            TreePath docPath = new TreePath(path);
            docPath.RemoveRoot();//Remove visible root, prevent displaying first path item in the tree  
            this.docBuilder.AddElement(docPath, baseElement, name, new Dictionary<string, string> { { "Name", name } });
            // Dictionary.Add throws ArgumentException on a duplicate key, so each entity may reach
            // this method only once per instance.
            this.EntityMap.Add(baseElement, element);
        }

        /// <summary>
        /// Library interface types used as the port filter; an empty list means no filtering.
        /// </summary>
        private readonly List<InterfaceType> interfaces;

        /// <summary>
        /// Filled by AddElementToDoc in step with the document, and never cleared here.
        /// </summary>
        private Dictionary<IBaseElement, IAutomationBase> entityMap;

        /// <summary>
        /// Receives every added node, with each parent arriving after its children.
        /// </summary>
        private XmlDocBuilder docBuilder;
    }
}
