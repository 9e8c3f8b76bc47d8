using System.Collections.Generic;

namespace TagPrintMobile.Core.Interfaces
{
    /// <summary>
    /// A repository whose changes are announced to the rest of the app.
    /// </summary>
    public interface IRepositoryService<T> where T : class, IUniqueIdentifier
    {
        IEnumerable<T> GetAll();

        void Add(T entity);

        void Update(T entity);

        void Delete(T entity);
    }
}
