// Stand-in for OpenTK's GLControl (namespace OpenTK), the Windows Forms control that hosts an
// OpenGL context. There is no GL context here: this is a plain UserControl, so the 3D view built
// on it (made with a GraphicsMode by ComponentFactory) can be created, laid out and shown.
using System.Windows.Forms;
using OpenTK.Graphics;

namespace OpenTK
{
	public class GLControl : UserControl
	{
		public GLControl(GraphicsMode mode)
		{
		}
	}
}
