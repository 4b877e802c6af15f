/*
 * Declares paired reading and writing of a table dump as a sequence of IChunk items.
 */
namespace VideoOS.Database
{
    public interface ITableDumpReader
    {
        int GetNumberOfChunks();
        IChunk GetNextChunk();
    }

    public interface ITableDumpWriter
    {
        void PutNextChunk(IChunk chunk);
    }
}
