/*
 * Client-side domain context for the Northwind service. It keeps Customer and Order entity sets in
 * its own entity container and builds queries whose loaded results go into those sets. Each
 * constructor chains down to the one that takes a DomainClient, and the parameterless one uses a
 * relative service address. The nested contract declares the asynchronous Begin/End pairs for the
 * GetCustomers and GetOrders operations that the queries name.
 */
namespace TileViewRiaServices.Web
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.Web;

    /// <summary>
    /// Client context for the Northwind domain service.
    /// </summary>
    public sealed class NorthwindDomainContext : DomainContext
    {
        public NorthwindDomainContext()
            : this(new WebDomainClient<NorthwindDomainContext.INorthwindDomainServiceContract>(new Uri("TileViewRiaServices-Web-NorthwindDomainService.svc", UriKind.Relative)))
        {
        }

        public NorthwindDomainContext(Uri serviceUri)
            : this(new WebDomainClient<NorthwindDomainContext.INorthwindDomainServiceContract>(serviceUri))
        {
        }

        public NorthwindDomainContext(DomainClient domainClient)
            : base(domainClient)
        {
        }

        public EntitySet<Customer> Customers
        {
            get
            {
                // Returns the set registered by NorthwindDomainContextEntityContainer, so
                // MainPage's ItemsSource is the same collection that loads fill.
                return this.EntityContainer.GetEntitySet<Customer>();
            }
        }

        public EntitySet<Order> Orders
        {
            get
            {
                return this.EntityContainer.GetEntitySet<Order>();
            }
        }

        /// <summary>
        /// Returns a query for the collection of customers.
        /// </summary>
        public EntityQuery<Customer> GetCustomersQuery()
        {
            this.ValidateMethod("GetCustomersQuery", null);
            // The name must match a service query operation; per CreateQuery(name, parameters,
            // hasSideEffects, isComposable), it takes no parameters, has no side effects and is
            // composable.
            return this.CreateQuery<Customer>("GetCustomers", null, false, true);
        }

        /// <summary>
        /// Returns a query for the collection of orders.
        /// </summary>
        public EntityQuery<Order> GetOrdersQuery()
        {
            this.ValidateMethod("GetOrdersQuery", null);
            return this.CreateQuery<Order>("GetOrders", null, false, true);
        }

        protected override EntityContainer CreateEntityContainer()
        {
            return new NorthwindDomainContextEntityContainer();
        }

        internal sealed class NorthwindDomainContextEntityContainer : EntityContainer
        {
            public NorthwindDomainContextEntityContainer()
            {
                // EntitySetOperations.None makes both sets read-only on the client, so add, edit
                // and remove are not permitted.
                this.CreateEntitySet<Customer>(EntitySetOperations.None);
                this.CreateEntitySet<Order>(EntitySetOperations.None);
            }
        }

        [ServiceContract()]
        public interface INorthwindDomainServiceContract
        {
            /// <summary>
            /// Each operation follows the asynchronous pattern: Begin starts the call and the
            /// matching End returns the QueryResult, with service errors described by
            /// DomainServiceFault.
            /// </summary>
            [WebGet()]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/NorthwindDomainService/GetCustomers", ReplyAction = "http://tempuri.org/NorthwindDomainService/GetCustomersResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/NorthwindDomainService/GetCustomersDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginGetCustomers(AsyncCallback callback, object asyncState);

            QueryResult<Customer> EndGetCustomers(IAsyncResult result);

            [WebGet()]
            [OperationContract(AsyncPattern = true, Action = "http://tempuri.org/NorthwindDomainService/GetOrders", ReplyAction = "http://tempuri.org/NorthwindDomainService/GetOrdersResponse")]
            [FaultContract(typeof(DomainServiceFault), Action = "http://tempuri.org/NorthwindDomainService/GetOrdersDomainServiceFault", Name = "DomainServiceFault", Namespace = "DomainServices")]
            IAsyncResult BeginGetOrders(AsyncCallback callback, object asyncState);

            QueryResult<Order> EndGetOrders(IAsyncResult result);
        }
    }
}
