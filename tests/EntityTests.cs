/*
 * Checks the Northwind entities. Loaded orders attach to the customer objects of the same context.
 * Moving an order between customers updates both order lists and its key. Property sets are
 * validated and raise change notices, and loaded customers refuse edits. Tests that need data
 * start the application and fill a context through Load.
 */
namespace TileViewRiaServices.Tests
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;
    using TileViewRiaServices.Web;
    using Xunit;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own service and port from
    /// Plugin's constructor, and Dispose stops them afterwards.
    /// </summary>
    public class EntityTests : Plugin
    {
        [Fact]
        public void LoadedOrdersFollowTheirCustomers()
        {
            this.Start();
            var context = this.Load(new NorthwindDomainContext(new WebDomainClient<NorthwindDomainContext.INorthwindDomainServiceContract>(new Uri(this.Address, "Northwind.svc"))));

            // Customers loaded twice are in the set once.
            Assert.Equal(3, context.Customers.Count());
            // Customers follow the order of the tables. ALFKI holds orders 1 and 2, and BERGS
            // holds 3. CHOPS has no orders, so its joined list is an empty string.
            Assert.Equal(new[] { "1 2", "3", string.Empty }, context.Customers.Select(c => string.Join(" ", c.Orders.Select(o => o.OrderID))));
            // Each order's Customer is the very object in the set with its CustomerID, as
            // Assert.Same checks.
            Assert.All(context.Orders, o => Assert.Same(context.Customers.Single(c => c.CustomerID == o.CustomerID), o.Customer));
        }

        [Fact]
        public void SettingAnOrdersCustomerMovesIt()
        {
            // There is no context and no Start here, so the association keeps both sides of
            // detached entities in step.
            var first = new Customer { CustomerID = "FIRST" };
            var second = new Customer { CustomerID = "SECND" };
            var order = new Order { OrderID = 7 };

            order.Customer = first;
            Assert.Equal(new[] { order }, first.Orders);
            order.Customer = second;
            Assert.Empty(first.Orders);
            Assert.Equal(new[] { order }, second.Orders);
            // Setting Customer also rewrites the order's CustomerID.
            Assert.Equal("SECND", order.CustomerID);
        }

        [Fact]
        public void PropertiesAreCheckedAndLoadedEntitiesCannotBeEdited()
        {
            var customer = new Customer { CustomerID = "NEWCO" };
            string changed = null;
            customer.PropertyChanged += (sender, e) => changed = e.PropertyName;
            customer.CompanyName = "New";
            Assert.Equal("CompanyName", changed);
            // Both forty-one characters and null are rejected, and neither rejected set replaces
            // the earlier value.
            Assert.Throws<ValidationException>(() => customer.CompanyName = new string('x', 41));
            Assert.Throws<ValidationException>(() => customer.CompanyName = null);
            Assert.Equal("New", customer.CompanyName);

            this.Start();
            Customer loaded = this.Load(new NorthwindDomainContext(new Uri(this.Address, "Northwind.svc"))).Customers.First();
            // A loaded customer refuses edits in two ways: a plain property throws
            // NotSupportedException, and its key throws InvalidOperationException.
            Assert.Throws<NotSupportedException>(() => loaded.Address = "Elsewhere");
            Assert.Throws<InvalidOperationException>(() => loaded.CustomerID = "OTHER");
            Assert.Equal("ALFKI", loaded.CustomerID);
        }

        [Fact]
        public void WebContextCurrentIsTheOneCreated()
        {
            // Current throws until a WebContext is constructed, and constructing one makes that
            // instance current.
            Assert.Throws<InvalidOperationException>(() => WebContext.Current);
            var context = new WebContext();
            Assert.Same(context, WebContext.Current);
        }

        private NorthwindDomainContext Load(NorthwindDomainContext context)
        {
            LoadOperation<Customer>[] customers = null;
            LoadOperation<Order> orders = null;
            Host.Program.Invoke(() =>
            {
                // Two customer loads are started so the first test can see that customers loaded
                // twice are not duplicated.
                customers = new[] { context.Load(context.GetCustomersQuery()), context.Load(context.GetCustomersQuery()) };
                orders = context.Load(context.GetOrdersQuery());
            });
            // customers and orders are assigned inside the invoked delegate. WaitFor then reads
            // all three IsComplete flags through the same Invoke, for up to 20 seconds.
            this.WaitFor(() => customers.All(l => l.IsComplete) && orders.IsComplete);
            return context;
        }
    }
}
