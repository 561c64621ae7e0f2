/*
 * An Entity Framework context for the shop's tables. Reads go through the DbSets or
 * USP_AddressSelectByCustomerId, and writes go through the USP_ methods. Every USP_ method binds
 * positional @pN placeholders to its arguments in the order they follow the SQL string, so that
 * order must match the numbers. Edits and the address read match only ViewState = 1 rows, so once
 * a row is hidden it can no longer be changed or listed through them. The deletes match any ID.
 */
namespace LantaFen.Models.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    
    /// <summary>
    /// The shop's context. The stored procedures' work is done here as parameterized SQL; each
    /// write returns the rows it wrote, and a delete hides the row (ViewState = 0).
    /// </summary>
    public partial class LantaFenEntities : DbContext
    {
        /// <summary>
        /// A null initializer turns off database initialization, so this context never creates or
        /// alters the schema and the tables must already exist.
        /// </summary>
        static LantaFenEntities()
        {
            Database.SetInitializer<LantaFenEntities>(null);
        }
    
        /// <summary>
        /// The "name=" form makes Entity Framework require a connection string called
        /// LantaFenEntities in the application's configuration.
        /// </summary>
        public LantaFenEntities()
            : base("name=LantaFenEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Maps Product.Category as optional and keyed by CatId, with no collection on the
            // Category side.
            modelBuilder.Entity<Product>().HasOptional(p => p.Category).WithMany().HasForeignKey(p => p.CatId);
        }
    
        public virtual DbSet<Address> Addresses { get; set; }
        public virtual DbSet<Brand> Brands { get; set; }
        public virtual DbSet<Category> Categories { get; set; }
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<OrderItem> OrderItems { get; set; }
        public virtual DbSet<Product> Products { get; set; }
    
        public virtual int USP_AddressAdd(string addressContent, string postCode, Nullable<long> customerId)
        {
            return Database.ExecuteSqlCommand("INSERT INTO Addresses (AddressContent, PostCode, CustomerId, ViewState) VALUES (@p0, @p1, @p2, 1)", addressContent, postCode, customerId);
        }
    
        public virtual int USP_AddressEdit(long id, string addressContent, string postCode, Nullable<long> customerId)
        {
            // @p0 is the id and @p1 to @p3 are the new values, matching the argument order. The
            // call returns 0 when the id is unknown or the address is hidden.
            return Database.ExecuteSqlCommand("UPDATE Addresses SET AddressContent = @p1, PostCode = @p2, CustomerId = @p3 WHERE ID = @p0 AND ViewState = 1", id, addressContent, postCode, customerId);
        }
    
        public virtual int USP_AddressDelete(long id)
        {
            // Hiding the row keeps its ID valid for anything that still refers to it.
            return Database.ExecuteSqlCommand("UPDATE Addresses SET ViewState = 0 WHERE ID = @p0", id);
        }
    
        public virtual IEnumerable<Address> USP_AddressSelectByCustomerId(long customerId)
        {
            // Columns map onto Address properties by name. The query runs when the result is
            // enumerated, and the rows it returns are not tracked by the context.
            return Database.SqlQuery<Address>("SELECT * FROM Addresses WHERE CustomerId = @p0 AND ViewState = 1", customerId);
        }
    
        public virtual int USP_CustomerAdd(string fName, string lName, string phone, string email, string password)
        {
            // The password goes into the row exactly as passed, in whatever form the caller
            // prepared.
            return Database.ExecuteSqlCommand("INSERT INTO Customers (FName, LName, Phone, Email, Password, ViewState) VALUES (@p0, @p1, @p2, @p3, @p4, 1)", fName, lName, phone, email, password);
        }
    
        /// <summary>
        /// Leaves Password untouched, since USP_CustomerEditPassword changes it on its own. Returns
        /// 0 for a missing or hidden customer.
        /// </summary>
        public virtual int USP_CustomerEdit(long id, string fName, string lName, string phone, string email)
        {
            return Database.ExecuteSqlCommand("UPDATE Customers SET FName = @p1, LName = @p2, Phone = @p3, Email = @p4 WHERE ID = @p0 AND ViewState = 1", id, fName, lName, phone, email);
        }
    
        public virtual int USP_CustomerEditPassword(long id, string password)
        {
            return Database.ExecuteSqlCommand("UPDATE Customers SET Password = @p1 WHERE ID = @p0 AND ViewState = 1", id, password);
        }
    
        public virtual int USP_CustomerDelete(long id)
        {
            // Only the customer row is hidden. That customer's addresses keep their own ViewState.
            return Database.ExecuteSqlCommand("UPDATE Customers SET ViewState = 0 WHERE ID = @p0", id);
        }
    
        public virtual int USP_OrderItemsAdd(Nullable<long> productId, int quantity, float price, float discount, Nullable<long> orderId)
        {
            // The ids are written as given, without being looked up. For example, quantity 2 and
            // price 1200 store exactly those two values, with no line total.
            return Database.ExecuteSqlCommand("INSERT INTO OrderItems (ProductId, Quantity, Price, Discount, OrderId, ViewState) VALUES (@p0, @p1, @p2, @p3, @p4, 1)", productId, quantity, price, discount, orderId);
        }
    
        public virtual int USP_OrderItemsDelete(long id)
        {
            // Like the other deletes, this keeps the line and only clears ViewState.
            return Database.ExecuteSqlCommand("UPDATE OrderItems SET ViewState = 0 WHERE ID = @p0", id);
        }
    }
}
