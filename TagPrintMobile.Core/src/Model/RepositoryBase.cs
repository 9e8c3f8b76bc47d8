/*
 * Stores entities of one type in a SQLite table and reads them back through LINQ. The constructor
 * opens the connection and creates the table, so every later call runs against a table that
 * exists. Reads all go through Fetch over the whole table, while writes go straight to the
 * connection after a null check.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Cirrious.MvvmCross.Plugins.Sqlite;
using TagPrintMobile.Core.Interfaces;

namespace TagPrintMobile.Core.Model
{
    public abstract class RepositoryBase<T> : IRepository<T> where T : class, IUniqueIdentifier, new()
    {
        protected readonly ISQLiteConnection Connection;

        protected RepositoryBase(ISQLiteConnectionFactory factory, string dbName)
        {
            Connection = factory.Create(dbName);
            // Runs on every construction, so the table for T exists before any query or write.
            Connection.CreateTable<T>();
        }

        public IQueryable<T> Fetch()
        {
            // Wraps the table sequence as a queryable, so Find, First, Single and Count apply
            // their predicates through LINQ on it.
            return GetAll().AsQueryable();
        }

        public System.Collections.Generic.IEnumerable<T> GetAll()
        {
            return Connection.Table<T>();
        }

        public System.Collections.Generic.IEnumerable<T> Find(Expression<Func<T, bool>> predicate)
        {
            return Fetch().Where(predicate);
        }

        public T First(Expression<Func<T, bool>> predicate)
        {
            // Throws InvalidOperationException when no row matches; Single below also throws when
            // more than one row matches.
            return Fetch().First(predicate);
        }

        public T Single(Expression<Func<T, bool>> predicate)
        {
            return Fetch().Single(predicate);
        }

        public void Add(T entity)
        {
            // Null is rejected before the connection is touched, so no write is attempted.
            if (entity == null)
                throw new ArgumentNullException("entity");

            Connection.Insert(entity);
        }

        public void Delete(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            Connection.Delete(entity);
        }

        public void Update(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            Connection.Update(entity);
        }

        /// <summary>
        /// Recomputed on each read by counting the fetched sequence; nothing is cached.
        /// </summary>
        public int Count { get { return Fetch().Count(); } }
    }
}
