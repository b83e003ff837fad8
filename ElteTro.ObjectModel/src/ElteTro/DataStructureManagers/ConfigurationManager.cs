/*
 * Creates Configuration roots, either blank or parsed from XML, and gives each one a transaction
 * manager with business-logic handlers. Every factory builds the object, parses it if XML is
 * given, and then calls InitializeDataStructure, so parsing always happens before any handler is
 * registered. The registered check flags pairs of private folders where a non-virtual folder's
 * path text appears inside the path of a longer virtual folder.
 */
namespace ElteTro.DataStructureManagers
{
    using ValroTro.Aom;
    using ValroTro.Aom.BranchManagement;
    using ValroTro.Aom.Events;
    using ValroTro.Aom.Transactions;
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml;

    public class ConfigurationManager : IBranchManager
    {
        AomObjectBase IBranchManager.ManufactureInstance()
        {
            Configuration manufacturedInstance = Configuration.ManufactureInstance();
            this.InitializeDataStructure(manufacturedInstance);
            return manufacturedInstance;
        }

        /// <summary>
        /// validatorResult carries whatever ParseXml reports for the string; the object is
        /// initialized and returned either way.
        /// </summary>
        AomObjectBase IBranchManager.ManufactureInstance(string xml, out ValidatorResult validatorResult)
        {
            validatorResult = null;
            Configuration manufacturedInstance = Configuration.ManufactureInstance();
            validatorResult = manufacturedInstance.ParseXml(xml);
            this.InitializeDataStructure(manufacturedInstance);
            return manufacturedInstance;
        }

        AomObjectBase IBranchManager.ManufactureInstance(string xml)
        {
            Configuration manufacturedInstance = Configuration.ManufactureInstance();
            // The parse result is discarded here; the overload with validatorResult exposes it.
            manufacturedInstance.ParseXml(xml);
            this.InitializeDataStructure(manufacturedInstance);
            return manufacturedInstance;
        }

        AomObjectBase IBranchManager.ManufactureInstance(XmlTextReader xmlReader, out ValidatorResult validatorResult)
        {
            validatorResult = null;
            Configuration manufacturedInstance = Configuration.ManufactureInstance();
            validatorResult = manufacturedInstance.ParseXml(xmlReader);
            this.InitializeDataStructure(manufacturedInstance);
            return manufacturedInstance;
        }

        protected void InitializeDataStructure(AomObjectBase theObject)
        {
            // The manager lives only in this local; this class keeps no reference to it, and the
            // handlers get it back through their transactionManager parameter.
            ValroTro.Aom.Transactions.Manager manager = new ValroTro.Aom.Transactions.Manager();
            ReferenceResolvers referenceResolverTable = new ReferenceResolvers();
            manager.Initialize("Configuration", theObject, referenceResolverTable);
            // The subscribed handler always returns false and ignores the violations list.
            manager.PerformedBusinessLogic += new ValroTro.Aom.Transactions.Manager.onPerformedBusinessLogicDelegate(this.TransactionManager_PerformedBusinessLogic);
            // Handlers are keyed by path, and both the root path and the PrivateFolders path end
            // up running the same folder check.
            manager.RegisterBusinessLogicHandler("Configuration", new ValroTro.Aom.Transactions.Manager.onExecuteBusinessLogic(this.Validate_Configuration));
            manager.RegisterBusinessLogicHandler("Configuration.PrivateFolders", new ValroTro.Aom.Transactions.Manager.onExecuteBusinessLogic(this.Validate_PrivateFolders));
        }

        private bool TransactionManager_PerformedBusinessLogic(object sender, BusinessRuleViolations violations)
        {
            return false;
        }

        protected void Validate_Configuration(ValroTro.Aom.Transactions.Manager transactionManager, string path, BusinessRuleViolations violations)
        {
            this.Validate_PrivateFolders(transactionManager, path, violations);
        }

        protected void Validate_PrivateFolders(ValroTro.Aom.Transactions.Manager transactionManager, string path, BusinessRuleViolations violations)
        {
            // The root must be a Configuration; any other root type makes this null, and the loop
            // then throws.
            Configuration rootObject = transactionManager.RootObject as Configuration;
            foreach (PrivateFolder folder in rootObject.PrivateFolders)
            {
                foreach (PrivateFolder otherFolder in rootObject.PrivateFolders)
                {
                    // Skipping the same instance and requiring a strictly longer path means
                    // equal-length paths are never compared and each pair is tested in one
                    // direction only.
                    if ((otherFolder != folder) && (otherFolder.Path.Length > folder.Path.Length))
                    {
                        string folderPath = folder.Path.ToLower();
                        string otherPath = otherFolder.Path.ToLower();
                        // The match is case-insensitive because both sides are lowercased, and
                        // Contains is a substring test, not a prefix test. Example: "C:\Data" with
                        // any Access other than Virtual and a Virtual "c:\data\cache" both lower
                        // to contain "c:\data", so one violation is added.
                        if ((otherPath.Contains(folderPath) && (folder.Access != PrivateFolderAccess.Virtual)) && (otherFolder.Access == PrivateFolderAccess.Virtual))
                        {
                            // Each violation names the shorter folder as SourceFolder and the
                            // longer one as ConflictFolder, and one is added for each matching
                            // ordered pair.
                            ElteTroBusinessRuleViolation item = new ElteTroBusinessRuleViolation(RuleViolationKind.PrivateFoldersConflict);
                            item.Properties.Add("SourceFolder", folder);
                            item.Properties.Add("ConflictFolder", otherFolder);
                            violations.Add(item);
                        }
                    }
                }
            }
        }
    }
}
