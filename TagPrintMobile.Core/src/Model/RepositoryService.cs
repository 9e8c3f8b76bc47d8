/*
 * Wraps a repository so each write also announces itself. Add, Delete and Update pass the entity
 * to the repository and then publish a RepositoryChanged message carrying this service and that
 * entity, while reads go straight through.
 */
using System.Linq.Expressions;
using Cirrious.MvvmCross.Plugins.Messenger;
using TagPrintMobile.Core.Interfaces;
using TagPrintMobile.Core.Messages;

namespace TagPrintMobile.Core.Model
{
    public class RepositoryService<T> : IRepositoryService<T> where T : class, IUniqueIdentifier
    {
        private readonly IMvxMessenger messenger;
        private readonly IRepository<T> repository;

        public RepositoryService(IRepository<T> repository, IMvxMessenger messenger)
        {
            this.repository = repository;
            this.messenger = messenger;
        }

        public System.Collections.Generic.IEnumerable<T> GetAll()
        {
            return repository.GetAll();
        }

        public T Get(int id)
        {
            // Looks up by Id through First, so an id with no row throws instead of returning null,
            // and duplicate ids give the first match.
            return repository.First(x => x.Id == id);
        }

        public void Add(T entity)
        {
            repository.Add(entity);
            // Published only after the repository call returns; if it throws, subscribers hear
            // nothing.
            messenger.Publish(new RepositoryChanged<T>(this, entity));
        }

        public void Delete(T entity)
        {
            repository.Delete(entity);
            messenger.Publish(new RepositoryChanged<T>(this, entity));
        }

        public void Update(T entity)
        {
            repository.Update(entity);
            messenger.Publish(new RepositoryChanged<T>(this, entity));
        }
    }
}
