/*
 * Stores raw byte arrays under caller-given ids by passing each call to a GenericStore with remote
 * directory "binarystore" and extension ".bin".
 */
namespace Quanotra.Mail
{
    public sealed class BinaryStore
    {
        public BinaryStore()
        {
            this.store = new GenericStore("binarystore", ".bin");
        }

        public void Save(string id, byte[] data)
        {
            this.store.Save(id, data);
        }

        public byte[] Load(string id)
        {
            return this.store.Load(id);
        }

        public void Delete(string id)
        {
            this.store.Delete(id);
        }

        private readonly GenericStore store;

    }

}
