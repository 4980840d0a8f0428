namespace TileViewRiaServices.Web
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;
    using System.ServiceModel.DomainServices.Client;


    /// <summary>
    /// Customer entity class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/TileViewRiaServices.Web")]
    public sealed class Customer : Entity
    {
        
        private string _Address;
        
        private System.Nullable<bool> _Bool;
        
        private string _City;
        
        private string _CompanyName;
        
        private string _ContactName;
        
        private string _ContactTitle;
        
        private string _Country;
        
        private string _CustomerID;
        
        private string _Fax;
        
        private EntityCollection<Order> _Orders;
        
        private string _Phone;
        
        private string _PostalCode;
        
        private string _Region;
        
        public Customer()
        {
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(60)]
        public string Address
        {
            get
            {
                return this._Address;
            }
            set
            {
                if ((this._Address != value))
                {
                    this.RaiseDataMemberChanging("Address");
                    this.ValidateProperty("Address", value);
                    this._Address = value;
                    this.RaiseDataMemberChanged("Address");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Bool
        {
            get
            {
                return this._Bool;
            }
            set
            {
                if ((this._Bool != value))
                {
                    this.RaiseDataMemberChanging("Bool");
                    this.ValidateProperty("Bool", value);
                    this._Bool = value;
                    this.RaiseDataMemberChanged("Bool");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(15)]
        public string City
        {
            get
            {
                return this._City;
            }
            set
            {
                if ((this._City != value))
                {
                    this.RaiseDataMemberChanging("City");
                    this.ValidateProperty("City", value);
                    this._City = value;
                    this.RaiseDataMemberChanged("City");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Required()]
        [StringLength(40)]
        public string CompanyName
        {
            get
            {
                return this._CompanyName;
            }
            set
            {
                if ((this._CompanyName != value))
                {
                    this.RaiseDataMemberChanging("CompanyName");
                    this.ValidateProperty("CompanyName", value);
                    this._CompanyName = value;
                    this.RaiseDataMemberChanged("CompanyName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(30)]
        public string ContactName
        {
            get
            {
                return this._ContactName;
            }
            set
            {
                if ((this._ContactName != value))
                {
                    this.RaiseDataMemberChanging("ContactName");
                    this.ValidateProperty("ContactName", value);
                    this._ContactName = value;
                    this.RaiseDataMemberChanged("ContactName");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(30)]
        public string ContactTitle
        {
            get
            {
                return this._ContactTitle;
            }
            set
            {
                if ((this._ContactTitle != value))
                {
                    this.RaiseDataMemberChanging("ContactTitle");
                    this.ValidateProperty("ContactTitle", value);
                    this._ContactTitle = value;
                    this.RaiseDataMemberChanged("ContactTitle");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(15)]
        public string Country
        {
            get
            {
                return this._Country;
            }
            set
            {
                if ((this._Country != value))
                {
                    this.RaiseDataMemberChanging("Country");
                    this.ValidateProperty("Country", value);
                    this._Country = value;
                    this.RaiseDataMemberChanged("Country");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [Required()]
        [RoundtripOriginalAttribute()]
        [StringLength(5)]
        public string CustomerID
        {
            get
            {
                return this._CustomerID;
            }
            set
            {
                if ((this._CustomerID != value))
                {
                    this.ValidateProperty("CustomerID", value);
                    this._CustomerID = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(24)]
        public string Fax
        {
            get
            {
                return this._Fax;
            }
            set
            {
                if ((this._Fax != value))
                {
                    this.RaiseDataMemberChanging("Fax");
                    this.ValidateProperty("Fax", value);
                    this._Fax = value;
                    this.RaiseDataMemberChanged("Fax");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(24)]
        public string Phone
        {
            get
            {
                return this._Phone;
            }
            set
            {
                if ((this._Phone != value))
                {
                    this.RaiseDataMemberChanging("Phone");
                    this.ValidateProperty("Phone", value);
                    this._Phone = value;
                    this.RaiseDataMemberChanged("Phone");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(10)]
        public string PostalCode
        {
            get
            {
                return this._PostalCode;
            }
            set
            {
                if ((this._PostalCode != value))
                {
                    this.RaiseDataMemberChanging("PostalCode");
                    this.ValidateProperty("PostalCode", value);
                    this._PostalCode = value;
                    this.RaiseDataMemberChanged("PostalCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(15)]
        public string Region
        {
            get
            {
                return this._Region;
            }
            set
            {
                if ((this._Region != value))
                {
                    this.RaiseDataMemberChanging("Region");
                    this.ValidateProperty("Region", value);
                    this._Region = value;
                    this.RaiseDataMemberChanged("Region");
                }
            }
        }

        [Association("Customer_Order", "CustomerID", "CustomerID")]
        [System.Xml.Serialization.XmlIgnore()]
        public EntityCollection<Order> Orders
        {
            get
            {
                if ((this._Orders == null))
                {
                    this._Orders = new EntityCollection<Order>(this, "Orders", new Func<Order, bool>(this.FilterOrders), new Action<Order>(this.attach_Orders), new Action<Order>(this.detach_Orders));
                }
                return this._Orders;
            }
        }
        
        private void attach_Orders(Order entity)
        {
            entity.Customer = this;
        }
        
        private void detach_Orders(Order entity)
        {
            entity.Customer = null;
        }

        private bool FilterOrders(Order entity)
        {
            return (entity.CustomerID == this.CustomerID);
        }

        /// <summary>
        /// Gets the identity of the customer entity class.
        /// </summary>
        /// <returns>The identity of the customer entity class.</returns>
        public override object GetIdentity()
        {
            return this._CustomerID;
        }
    }
    
    /// <summary>
    /// Order entity class.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schemas.datacontract.org/2004/07/TileViewRiaServices.Web")]
    public sealed class Order : Entity
    {
        
        private string _CustomerID;
        
        private System.Nullable<int> _EmployeeID;
        
        private System.Nullable<decimal> _Freight;
        
        private System.Nullable<System.DateTime> _OrderDate;
        
        private int _OrderID;
        
        private System.Nullable<System.DateTime> _RequiredDate;
        
        private string _ShipAddress;
        
        private string _ShipCity;
        
        private string _ShipCountry;
        
        private string _ShipName;
        
        private System.Nullable<System.DateTime> _ShippedDate;
        
        private string _ShipPostalCode;
        
        private string _ShipRegion;
        
        private System.Nullable<int> _ShipVia;
        
        private EntityRef<Customer> _Customer;
        
        public Order()
        {
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [RoundtripOriginalAttribute()]
        [StringLength(5)]
        public string CustomerID
        {
            get
            {
                return this._CustomerID;
            }
            set
            {
                if ((this._CustomerID != value))
                {
                    this.RaiseDataMemberChanging("CustomerID");
                    this.ValidateProperty("CustomerID", value);
                    this._CustomerID = value;
                    this.RaiseDataMemberChanged("CustomerID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> EmployeeID
        {
            get
            {
                return this._EmployeeID;
            }
            set
            {
                if ((this._EmployeeID != value))
                {
                    this.RaiseDataMemberChanging("EmployeeID");
                    this.ValidateProperty("EmployeeID", value);
                    this._EmployeeID = value;
                    this.RaiseDataMemberChanged("EmployeeID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Freight
        {
            get
            {
                return this._Freight;
            }
            set
            {
                if ((this._Freight != value))
                {
                    this.RaiseDataMemberChanging("Freight");
                    this.ValidateProperty("Freight", value);
                    this._Freight = value;
                    this.RaiseDataMemberChanged("Freight");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> OrderDate
        {
            get
            {
                return this._OrderDate;
            }
            set
            {
                if ((this._OrderDate != value))
                {
                    this.RaiseDataMemberChanging("OrderDate");
                    this.ValidateProperty("OrderDate", value);
                    this._OrderDate = value;
                    this.RaiseDataMemberChanged("OrderDate");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [Editable(false, AllowInitialValue=true)]
        [Key()]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [RoundtripOriginalAttribute()]
        public int OrderID
        {
            get
            {
                return this._OrderID;
            }
            set
            {
                if ((this._OrderID != value))
                {
                    this.ValidateProperty("OrderID", value);
                    this._OrderID = value;
                    this.RaisePropertyChanged("OrderID");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> RequiredDate
        {
            get
            {
                return this._RequiredDate;
            }
            set
            {
                if ((this._RequiredDate != value))
                {
                    this.RaiseDataMemberChanging("RequiredDate");
                    this.ValidateProperty("RequiredDate", value);
                    this._RequiredDate = value;
                    this.RaiseDataMemberChanged("RequiredDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(60)]
        public string ShipAddress
        {
            get
            {
                return this._ShipAddress;
            }
            set
            {
                if ((this._ShipAddress != value))
                {
                    this.RaiseDataMemberChanging("ShipAddress");
                    this.ValidateProperty("ShipAddress", value);
                    this._ShipAddress = value;
                    this.RaiseDataMemberChanged("ShipAddress");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(15)]
        public string ShipCity
        {
            get
            {
                return this._ShipCity;
            }
            set
            {
                if ((this._ShipCity != value))
                {
                    this.RaiseDataMemberChanging("ShipCity");
                    this.ValidateProperty("ShipCity", value);
                    this._ShipCity = value;
                    this.RaiseDataMemberChanged("ShipCity");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(15)]
        public string ShipCountry
        {
            get
            {
                return this._ShipCountry;
            }
            set
            {
                if ((this._ShipCountry != value))
                {
                    this.RaiseDataMemberChanging("ShipCountry");
                    this.ValidateProperty("ShipCountry", value);
                    this._ShipCountry = value;
                    this.RaiseDataMemberChanged("ShipCountry");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(40)]
        public string ShipName
        {
            get
            {
                return this._ShipName;
            }
            set
            {
                if ((this._ShipName != value))
                {
                    this.RaiseDataMemberChanging("ShipName");
                    this.ValidateProperty("ShipName", value);
                    this._ShipName = value;
                    this.RaiseDataMemberChanged("ShipName");
                }
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ShippedDate
        {
            get
            {
                return this._ShippedDate;
            }
            set
            {
                if ((this._ShippedDate != value))
                {
                    this.RaiseDataMemberChanging("ShippedDate");
                    this.ValidateProperty("ShippedDate", value);
                    this._ShippedDate = value;
                    this.RaiseDataMemberChanged("ShippedDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(10)]
        public string ShipPostalCode
        {
            get
            {
                return this._ShipPostalCode;
            }
            set
            {
                if ((this._ShipPostalCode != value))
                {
                    this.RaiseDataMemberChanging("ShipPostalCode");
                    this.ValidateProperty("ShipPostalCode", value);
                    this._ShipPostalCode = value;
                    this.RaiseDataMemberChanged("ShipPostalCode");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [StringLength(15)]
        public string ShipRegion
        {
            get
            {
                return this._ShipRegion;
            }
            set
            {
                if ((this._ShipRegion != value))
                {
                    this.RaiseDataMemberChanging("ShipRegion");
                    this.ValidateProperty("ShipRegion", value);
                    this._ShipRegion = value;
                    this.RaiseDataMemberChanged("ShipRegion");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ShipVia
        {
            get
            {
                return this._ShipVia;
            }
            set
            {
                if ((this._ShipVia != value))
                {
                    this.RaiseDataMemberChanging("ShipVia");
                    this.ValidateProperty("ShipVia", value);
                    this._ShipVia = value;
                    this.RaiseDataMemberChanged("ShipVia");
                }
            }
        }

        [Association("Customer_Order", "CustomerID", "CustomerID", IsForeignKey=true)]
        [System.Xml.Serialization.XmlIgnore()]
        public Customer Customer
        {
            get
            {
                if ((this._Customer == null))
                {
                    this._Customer = new EntityRef<Customer>(this, "Customer", new Func<Customer, bool>(this.FilterCustomer));
                }
                return this._Customer.Entity;
            }
            set
            {
                Customer previousValue = this.Customer;
                if ((previousValue != value))
                {
                    this.ValidateProperty("Customer", value);
                    if ((previousValue != null))
                    {
                        this._Customer.Entity = null;
                        previousValue.Orders.Remove(this);
                    }
                    if ((value != null))
                    {
                        this.CustomerID = value.CustomerID;
                    }
                    else
                    {
                        this.CustomerID = default(string);
                    }
                    this._Customer.Entity = value;
                    if ((value != null))
                    {
                        value.Orders.Add(this);
                    }
                    this.RaisePropertyChanged("Customer");
                }
            }
        }

        private bool FilterCustomer(Customer entity)
        {
            return (entity.CustomerID == this.CustomerID);
        }

        /// <summary>
        /// Gets the identity of the order entity class.
        /// </summary>
        /// <returns>The identity of the order entity class.</returns>
        public override object GetIdentity()
        {
            return this._OrderID;
        }
    }
}
