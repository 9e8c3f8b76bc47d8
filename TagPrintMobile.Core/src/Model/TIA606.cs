using Cirrious.MvvmCross.Plugins.Sqlite;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Model
{
    /// <summary>
    /// A TIA-606 menu entry. An entry with a SubMenuName opens the patch panel menu; a Create entry
    /// loads the settings file DocName; any other opens the guide DocName.
    /// </summary>
    public class TIA606 : IUniqueIdentifier
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Name { get; set; }
        public string DocName { get; set; }
        public string SubMenuName { get; set; }
        public bool Create { get; set; }
    }
}
