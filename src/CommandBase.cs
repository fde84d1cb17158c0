public abstract class CommandBase
{
}
