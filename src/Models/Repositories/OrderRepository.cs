/*
 * Keeps the context it is given, so the caller creates it and disposes it.
 */
namespace LantaFen.Models.Repositories
{
    public class OrderRepository
    {
        Data.LantaFenEntities entities;

        public OrderRepository(Data.LantaFenEntities db)
        {
            entities = db;
        }

    }
}
