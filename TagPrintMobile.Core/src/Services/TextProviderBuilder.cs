/*
 * Builds the JSON text provider with one resource file for each view model type found by scanning
 * this assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore.IoC;
using Cirrious.MvvmCross.Plugins.JsonLocalisation;

namespace TagPrintMobile.Core.Services
{
    public class TextProviderBuilder
        : MvxTextProviderBuilder
    {
        public TextProviderBuilder()
            : base(Constants.GeneralNamespace, Constants.RootFolderForResources)
        {
        }

        protected override IDictionary<string, string> ResourceFiles
        {
            get
            {
                // Each creatable type whose name ends in ViewModel maps to a resource of the same
                // name, so LoginViewModel gives key and value LoginViewModel. Two such types
                // sharing a name in different namespaces make ToDictionary throw.
                return this.GetType()
                    .Assembly
                    .CreatableTypes()
                    .Where(t => t.Name.EndsWith("ViewModel"))
                    .ToDictionary(t => t.Name, t => t.Name);
            }
        }
    }
}
