public class SceneBundle
{
}
