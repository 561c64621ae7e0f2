/*
 * Customer records over the Entity Framework context, with passwords stored as SecurePassword
 * ciphertext. Registration and password changes encrypt before calling their stored procedures.
 * Login encrypts the supplied password and compares ciphertexts, which works because Encrypt is
 * deterministic. Failures are reported as -1 or null.
 */
using System;
using System.Linq;

namespace LantaFen.Models.Repositories
{
    public class CustomerRepository : IRepository<Data.Customer>
    {
        Data.LantaFenEntities entities;

        public CustomerRepository()
        {
            entities = new Data.LantaFenEntities();
        }

        public CustomerRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }
        public int Add(Data.Customer obj)
        {
            try
            {
                // This overwrites obj.Password, so after Add the caller's object holds the
                // encrypted value.
                string pass = SecurePassword.Encrypt(obj.Password);
                obj.Password = pass;
                var result = entities.USP_CustomerAdd(obj.FName, obj.LName, obj.Phone, obj.Email, obj.Password);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public Data.Customer LoginCustomer(string phone, string password)
        {
            try
            {
                // The password is never decrypted here. The same plaintext encrypts to the same
                // string, so equality with the stored column is the check.
                string pass = SecurePassword.Encrypt(password);
                // SearchFor filters in memory with no ViewState filter of its own, so ViewState is
                // tested here. FirstOrDefault gives null when the phone or password does not
                // match.
                var result = SearchFor(c => c.ViewState && c.Phone == phone && pass == c.Password).FirstOrDefault();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public int Delete(long Id)
        {
            try
            {
                var result = entities.USP_CustomerDelete(Id);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int Edit(long Id, Data.Customer obj)
        {

            try
            {

                // Passwords are not touched here; EditPassword handles them separately.
                var result = entities.USP_CustomerEdit(Id, obj.FName, obj.LName, obj.Phone, obj.Email);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int EditPassword(long Id, Data.Customer obj)
        {

            try
            {
                //Encrypt Password
                string pass = SecurePassword.Encrypt(obj.Password);
                // Like Add, this replaces the caller's plaintext with ciphertext.
                obj.Password = pass;

                var result = entities.USP_CustomerEditPassword(Id, obj.Password);
                return result;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        public Data.Customer Get(long Id)
        {
            try
            {
                var result = entities.Customers.SingleOrDefault(c => c.ID == Id && c.ViewState == true);
                return result;
            }
            catch (Exception)
            {
                return null;
            }

        }

        public IQueryable<Data.Customer> GetAll()
        {
            try
            {
                var result = entities.Customers.Where(o => o.ViewState == true);

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public IQueryable<Data.Customer> SearchFor(Func<Data.Customer, bool> predicate)
        {
            try
            {
                // The Func predicate is evaluated in memory over every customer once the result is
                // enumerated, with no ViewState filter.
                var result = entities.Customers.Where(predicate).AsQueryable();
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
