/// <summary>
/// Kind of a node of a support structure (DiagramNode, SupportNode). The first commit names each
/// of six kinds under several names; DiagramNode's constructor gives a shape to these six only,
/// GumballOptions.ApplyPreset and BaseSpruce.ApplyGeometryOffsets switch on them under other names.
/// Shell is the foot on the plate (a cone that is resized, moves only in X and Y); Brim and Base
/// are the tip on the part and the contact below (both snapped back onto the part after a move);
/// Model, Support and Bridge are the free joints between beams.
/// </summary>
public enum NodeKind
{
	Shell,
	Brim,
	Base,
	Model,
	Support,
	Bridge,
	Primary,
	EndPointAbove,
	EndPointBelow,
	Ring,
	Null = Shell,
	Free = Shell,
	Foot = Shell,
	Point = Shell,
	Fixed = Brim,
	Tip = Brim,
	Start = Brim,
	Top = Brim,
	SpherePointType = Brim,
	YZ = Brim,
	Hinge = Base,
	Contact = Base,
	Object = Base,
	ModelContactPoint = Base,
	Bottom = Base,
	Cap = Base,
	SpikePointType = Base,
	XY = Base,
	Guide = Model,
	SupportEnd = Model,
	Z = Model,
	Flange = Support,
	Joint = Support,
	Middle = Support,
	End = Support,
	ConnectionPoint = Support,
	Edges = Support,
	Junction = Bridge,
	ConnectionLoad = Bridge,
	Angled2Down = Bridge
}
