using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace TagPrintMobile.Core.Interfaces
{
    /// <summary>
    /// Stored entities of one type.
    /// </summary>
    public interface IRepository<T> where T : class, IUniqueIdentifier
    {
        IEnumerable<T> GetAll();

        T First(Expression<Func<T, bool>> predicate);

        void Add(T entity);

        void Update(T entity);

        void Delete(T entity);
    }
}
