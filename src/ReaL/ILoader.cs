namespace ReaL
{
    /// <summary>
    /// A table loader for InitTable.LoadTable: Init runs first, then the bytes of
    /// Resources/ScriptTable/GetFileName() are handed to ReadStream.
    /// </summary>
    public interface ILoader
    {
        void Init();
        string GetFileName();
        void ReadStream(System.IO.Stream s);
    }
}
