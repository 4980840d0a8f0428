// Stand-in for the WCF RIA Services client: domain contexts, entity sets, entities and their
// associations, and a domain client that reads a domain service's queries over HTTP.
namespace System.ServiceModel.DomainServices.Client
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.ServiceModel.Web;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Xml;

    [Flags]
    public enum EntitySetOperations
    {
        /// <summary>
        /// This stub has no All member; the real enum also defines All as the three flags together.
        /// </summary>
        None = 0,
        Add = 1,
        Edit = 2,
        Remove = 4,
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
    }

    [DataContract(Name = "QueryResultOf{0}", Namespace = "DomainServices")]
    public sealed class QueryResult<T>
    {
        [DataMember]
        public IEnumerable<T> RootResults { get; set; }
    }

    public sealed class EntityQuery<TEntity>
        where TEntity : Entity
    {
        internal EntityQuery(string queryName)
        {
            this.QueryName = queryName;
        }

        public string QueryName { get; }
    }

    public sealed class LoadOperation<TEntity>
        where TEntity : Entity
    {
        /// <summary>
        /// Only IsComplete is kept here; the real LoadOperation also exposes the loaded entities,
        /// the error and a Completed event.
        /// </summary>
        public bool IsComplete { get; internal set; }
    }

    public abstract class DomainClient
    {
        public abstract Task<IEnumerable<TEntity>> Query<TEntity>(EntityQuery<TEntity> query)
            where TEntity : Entity;
    }

    /// <summary>
    /// Sends each query that the contract declares as an HTTP GET of service/query name.
    /// </summary>
    public sealed class WebDomainClient<TContract> : DomainClient
    {
        public WebDomainClient(Uri serviceUri)
        {
            this.ServiceUri = serviceUri;
        }

        public Uri ServiceUri { get; }

        public override async Task<IEnumerable<TEntity>> Query<TEntity>(EntityQuery<TEntity> query)
        {
            MethodInfo end = typeof(TContract).GetMethod("End" + query.QueryName);
            if (end == null || typeof(TContract).GetMethod("Begin" + query.QueryName)?.GetCustomAttribute<WebGetAttribute>() == null)
            {
                throw new InvalidOperationException("The service contract has no query " + query.QueryName + ".");
            }
            // A relative service address is resolved against the address the plug-in was loaded from.
            Uri service = this.ServiceUri.IsAbsoluteUri ? this.ServiceUri : new Uri(Application.Current.Host.Source, this.ServiceUri);
            WebRequest request = WebRequest.Create(service + "/" + query.QueryName);
            try
            {
                using (WebResponse response = await request.GetResponseAsync())
                {
                    return ((QueryResult<TEntity>)Read(end.ReturnType, response)).RootResults;
                }
            }
            catch (WebException exception) when (exception.Response != null)
            {
                throw new InvalidOperationException(((DomainServiceFault)Read(typeof(DomainServiceFault), exception.Response)).ErrorMessage);
            }
        }

        private static object Read(Type type, WebResponse response)
        {
            using (XmlReader reader = XmlReader.Create(response.GetResponseStream()))
            {
                return new DataContractSerializer(type).ReadObject(reader, false);
            }
        }
    }

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;
        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        public EntityContainer EntityContainer => this.entityContainer ?? (this.entityContainer = this.CreateEntityContainer());

        /// <summary>
        /// Returns at once; the loaded entities join their set on the UI thread. A failed load
        /// adds nothing and its error is thrown there.
        /// </summary>
        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query)
            where TEntity : Entity
        {
            var operation = new LoadOperation<TEntity>();
            this.domainClient.Query(query).ContinueWith(task => Deployment.Current.Dispatcher.BeginInvoke(delegate
            {
                operation.IsComplete = true;
                if (task.IsFaulted)
                {
                    Exception error = task.Exception.InnerException;
                    throw new InvalidOperationException("Load operation failed for query '" + query.QueryName + "'. " + error.Message, error);
                }
                this.EntityContainer.GetEntitySet<TEntity>().Load(task.Result);
            }));
            return operation;
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable)
            where TEntity : Entity
        {
            // The parameters and both flags are ignored in this stub, so every query is sent
            // without arguments; the real CreateQuery keeps the parameters on the query and sends
            // them with the request.
            return new EntityQuery<TEntity>(queryName);
        }

        /// <summary>
        /// Checks the parameters against the validation attributes of the method's parameters.
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (ParameterInfo parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this) { MemberName = parameter.Name }, parameter.GetCustomAttributes<ValidationAttribute>());
            }
        }
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        public EntitySet<TEntity> GetEntitySet<TEntity>()
            where TEntity : Entity
        {
            return (EntitySet<TEntity>)this.entitySets[typeof(TEntity)];
        }

        protected void CreateEntitySet<TEntity>(EntitySetOperations supportedOperations)
            where TEntity : Entity
        {
            this.entitySets[typeof(TEntity)] = new EntitySet<TEntity>(this, supportedOperations);
        }
    }

    public abstract class EntitySet
    {
        internal EntitySet(EntityContainer entityContainer, EntitySetOperations supportedOperations)
        {
            this.EntityContainer = entityContainer;
            this.SupportedOperations = supportedOperations;
        }

        public EntityContainer EntityContainer { get; }

        public EntitySetOperations SupportedOperations { get; }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity>, INotifyCollectionChanged
        where TEntity : Entity
    {
        private readonly List<TEntity> entities = new List<TEntity>();

        internal EntitySet(EntityContainer entityContainer, EntitySetOperations supportedOperations)
            : base(entityContainer, supportedOperations)
        {
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Adds the loaded entities; one whose identity is already here keeps its current values.
        /// </summary>
        internal void Load(IEnumerable<TEntity> loaded)
        {
            foreach (TEntity entity in loaded.Where(l => !this.entities.Any(e => Equals(e.GetIdentity(), l.GetIdentity()))))
            {
                entity.EntitySet = this;
                this.entities.Add(entity);
                this.CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, entity, this.entities.Count - 1));
            }
        }
    }

    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        private bool isDeserializing;

        public event PropertyChangedEventHandler PropertyChanged;

        public EntitySet EntitySet { get; internal set; }

        public abstract object GetIdentity();

        internal IEnumerable<TEntity> Related<TEntity>()
            where TEntity : Entity
        {
            return this.EntitySet?.EntityContainer.GetEntitySet<TEntity>() ?? Enumerable.Empty<TEntity>();
        }

        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (!this.isDeserializing && this.EntitySet != null && !this.EntitySet.SupportedOperations.HasFlag(EntitySetOperations.Edit))
            {
                throw new NotSupportedException("The entity set of " + this.GetType().Name + " does not support editing.");
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            // Only PropertyChanged is raised in this stub, so entities never track their changes;
            // the real method also records the edit in the entity's state.
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Checks the member's data annotations; entities being read from the service are not
        /// checked.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            if (this.isDeserializing)
            {
                return;
            }
            EditableAttribute editable = this.GetType().GetProperty(propertyName).GetCustomAttribute<EditableAttribute>();
            if (editable != null && !editable.AllowEdit && (this.EntitySet != null || !editable.AllowInitialValue))
            {
                throw new InvalidOperationException("The " + propertyName + " member is read-only.");
            }
            Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.isDeserializing = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.isDeserializing = false;
        }
    }

    /// <summary>
    /// The entities of the parent's container that the filter accepts, and those added here.
    /// </summary>
    public sealed class EntityCollection<TEntity> : IEnumerable<TEntity>
        where TEntity : Entity
    {
        private readonly List<TEntity> added = new List<TEntity>();
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private readonly Action<TEntity> attach;
        private readonly Action<TEntity> detach;

        /// <summary>
        /// memberName is ignored here, and this collection raises no CollectionChanged, unlike the
        /// real EntityCollection, which notifies on each add and remove.
        /// </summary>
        public EntityCollection(Entity parent, string memberName, Func<TEntity, bool> entityPredicate, Action<TEntity> attachAction, Action<TEntity> detachAction)
        {
            this.parent = parent;
            this.filter = entityPredicate;
            this.attach = attachAction;
            this.detach = detachAction;
        }

        public void Add(TEntity entity)
        {
            if (!this.Contains(entity))
            {
                this.added.Add(entity);
                this.attach(entity);
            }
        }

        public void Remove(TEntity entity)
        {
            if (this.Contains(entity))
            {
                this.added.Remove(entity);
                this.detach(entity);
            }
        }

        public IEnumerator<TEntity> GetEnumerator()
        {
            return this.parent.Related<TEntity>().Where(this.filter).Union(this.added).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>
    /// The entity that was set, else the one in the parent's container that the filter accepts.
    /// </summary>
    public sealed class EntityRef<TEntity>
        where TEntity : Entity
    {
        private readonly Entity parent;
        private readonly Func<TEntity, bool> filter;
        private TEntity entity;

        /// <summary>
        /// memberName is ignored in this stub.
        /// </summary>
        public EntityRef(Entity parent, string memberName, Func<TEntity, bool> entityPredicate)
        {
            this.parent = parent;
            this.filter = entityPredicate;
        }

        public TEntity Entity
        {
            get
            {
                return this.entity ?? this.parent.Related<TEntity>().FirstOrDefault(this.filter);
            }
            set
            {
                this.entity = value;
            }
        }
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    /// <summary>
    /// The one created is the application's current context.
    /// </summary>
    public abstract class WebContextBase
    {
        private static WebContextBase current;

        protected WebContextBase()
        {
            current = this;
        }

        public static WebContextBase Current => current ?? throw new InvalidOperationException("No WebContext has been created for this application.");
    }
}
