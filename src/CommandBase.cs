internal abstract class CommandBase
{
}
