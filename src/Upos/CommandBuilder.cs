namespace Upos
{
    /// <summary>
    /// Builds printer commands on the form's Protocol. The program only creates it.
    /// </summary>
    public class CommandBuilder
    {
        public CommandBuilder(ref Protocol protocol)
        {
        }
    }
}
