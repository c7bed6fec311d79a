/// <summary>
/// Mutable state bag holding a Lexer, a return flag and two state integers.
/// </summary>
internal class FsmContext
{
    public bool Return;
    public int NextState;
    public Lexer L;
    public int StateStack;
}
