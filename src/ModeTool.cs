internal abstract class ModeTool : CommandBase
{
}
