/*
 * Lists an application object's data branches by reflecting over its public fields. A field marked
 * with the consumer branch attribute becomes a Consumer record, and one marked with the provider
 * attribute becomes a Provider record. Each record carries the field's name, the field's value,
 * and the branch name on the agent read from the attribute. Consumer records also pick up the
 * object held in a companion field named after the branch plus "Manager".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using ValroTro.Aom;
using ValroTro.Aom.BranchManagement.Attributes;

namespace ValroTro.Aom.BranchManagement
{
    public class Application: INotifyPropertyChanged
    {
        public Application()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A new list is built on every get, with all consumer branches before all provider
        /// branches; a field marked with both attributes appears once in each group.
        /// </summary>
        public List<BranchRecord> Branches
        {
            get
            {
                List<BranchRecord> result = new List<BranchRecord>();

                Type consumerType = typeof(ValroTro.Aom.BranchManagement.Attributes.AomConsumerBranchAttribute);
                Type appType = this.GetType();
                FieldInfo[] fieldInfos = appType.GetFields();
                foreach (FieldInfo fieldInfo in fieldInfos)
                {
                    object[] attrs = fieldInfo.GetCustomAttributes(consumerType, true);
                    if (attrs.Length > 0)
                    {
                        BranchRecord branch = new BranchRecord();
                        branch.BranchName = fieldInfo.Name;
                        branch.BranchType = BranchType.Consumer;
                        // The as cast leaves BranchValue null when the field holds something other
                        // than an AomObjectBase.
                        branch.BranchValue = fieldInfo.GetValue(this) as AomObjectBase;
                        // BranchNameOnAgent is read off the attribute instance by name, whether it
                        // is a field or a property; ToString throws NullReferenceException if the
                        // value is null.
                        branch.BranchNameOnAgent = consumerType.InvokeMember(
                           "BranchNameOnAgent",
                           System.Reflection.BindingFlags.GetField
                           | System.Reflection.BindingFlags.GetProperty,
                           null, attrs[0], null).ToString();
                        try
                        {
                            // For a field named Orders this reads the public field OrdersManager;
                            // if no such field exists, InvokeMember throws and the exception
                            // propagates out of the getter.
                            branch.BranchManager = GetType().InvokeMember(branch.BranchName + "Manager",
                                                                            BindingFlags.GetField,
                                                                            null, this, null) as
                                                    IBranchManager;
                        }
                        catch(Exception ex)
                        {
                            throw ex;
                        }
                        result.Add(branch);
                    }
                }

                Type providerType = typeof(ValroTro.Aom.BranchManagement.Attributes.AomProviderBranchAttribute);
                fieldInfos = appType.GetFields();
                foreach (FieldInfo fieldInfo in fieldInfos)
                {
                    object[] attrs = fieldInfo.GetCustomAttributes(providerType, true);
                    if (attrs.Length > 0)
                    {
                        BranchRecord branch = new BranchRecord();
                        branch.BranchName = fieldInfo.Name;
                        branch.BranchType = BranchType.Provider;
                        branch.BranchValue = fieldInfo.GetValue(this) as AomObjectBase;
                        branch.BranchNameOnAgent = providerType.InvokeMember(
                           "BranchNameOnAgent",
                           System.Reflection.BindingFlags.GetField
                           | System.Reflection.BindingFlags.GetProperty,
                           null, attrs[0], null).ToString();
                        result.Add(branch);
                    }
                }

                return result;
            }
        }
    }
}
