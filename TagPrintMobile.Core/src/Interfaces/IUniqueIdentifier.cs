/*
 * Gives an entity an integer Id; Tutorial uses it as its auto-increment primary key.
 */
namespace TagPrintMobile.Core.Interfaces
{
    public interface IUniqueIdentifier
    {
        int Id { get; set; }
    }
}
