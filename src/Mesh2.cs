public class Mesh2 : ObjectBase
{
}
