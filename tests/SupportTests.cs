using System.Collections.Generic;
using System.Linq;
using Xunit;

public class SupportTests
{
	// The feet connector's minimal bars join every foot by the shortest route: four feet on a 10 x 2
	// rectangle get three bars (2 + 10 + 2), never the long diagonal, all lying on the plate.
	[Fact]
	public void MinimalFeetConnectorJoinsFeetByShortestBars()
	{
		var feet = new List<Vector33> { new Vector33(0f, 0f, 1f), new Vector33(10f, 2f, 1f), new Vector33(0f, 2f, 1f), new Vector33(10f, 0f, 1f) };
		List<Edge2> bars = Model3DHelper.GetContour(feet);
		Assert.Equal(3, bars.Count);
		Assert.Equal(14f, bars.Sum(b => (b.B - b.A).Length()), 3);
		Assert.All(bars, b => Assert.True(b.A.Z == 0f && b.B.Z == 0f));
		Assert.Empty(Model3DHelper.GetContour(feet.Take(1).ToList()));
	}

	// Round support and drainage shapes are revolved profiles: a wall going up at radius 1, turned
	// in 32 steps, gives two triangles a step, all facing away from the axis.
	[Fact]
	public void RevolvedProfileFacesOutward()
	{
		var profile = new List<Vector33> { new Vector33(1f, 0f, 0f), new Vector33(1f, 0f, 1f) };
		List<Triangle2> faces = BeamFactory.CreateRevolved(32, Vector33.Empty2, Vector33.UnitZ, profile, null);
		Assert.Equal(64, faces.Count);
		foreach (Triangle2 face in faces)
		{
			Vector33 normal = Vector33.Cross(face.GetVertex1() - face.GetVertex0(), face.GetVertex2() - face.GetVertex0());
			Vector33 centre = (face.GetVertex0() + face.GetVertex1() + face.GetVertex2()) / 3f;
			Assert.True(Vector33.Dot(normal, new Vector33(centre.X, centre.Y, 0f)) > 0f);
		}
	}
}
