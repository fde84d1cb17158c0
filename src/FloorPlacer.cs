/*
 * Generates a floor structure for the build area. It is shown as a live preview while its settings
 * change, and is added to the scene as a floor part when the settings' reset event fires. The
 * shared IExposureTimes object supplies the floor parameters through its getters: spacing is the
 * height, offset the brace angle, steps and delay the cell counts along X and Y, scale X the wall
 * thickness and rotation the minimum thickness. GenerateHomePart places pillars on a checkerboard
 * of grid nodes with triangular braces, and only the placed part gets the recursive cross-bracing
 * of OctaveHomeSurface.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class FloorPlacer : BaseTool
{
    private readonly IExposureTimes settings;

    public FloorPlacer(IExposureTimes s) : base(ResourceStrings.FloorToolTitle())
    {
        settings = s;

        BoundingBox2 bounds = Workspace.GetMachine().GetBuildArea();

        // Initial grid from the build area: with a 120 x 68 x 150 area the spacing is 75, steps
        // (int)(120/75)+1 = 2 and delay (int)(68/75)+1 = 1.
        s.SetSpacing(bounds.GetSize().Z / 2f);

        s.SetSteps((int)(bounds.GetSize().X / s.GetSpacing()) + 1);
        s.SetDelay((int)(bounds.GetSize().Y / s.GetSpacing()) + 1);

        s.SetTooltip(Workspace.GetSettings().UIAddFloor);

        // Registers GenerateQuartzeHome with the message bus, so a SettingsLoadedMessage resets
        // height and angle and rebuilds the preview.
        MessageBus.GetInstance().ForEachItem<SettingsLoadedMessage>(new Action<SettingsLoadedMessage>(GenerateQuartzeHome));

        // The spacing is then replaced by half the machine Z size, after steps and delay were
        // already derived from the build area.
        s.SetSpacing(Workspace.GetMachine().SizeZ / 2f);
        s.SetOffset(Workspace.GetCriticalAngle() + 5f);

        // Reset places a real floor part; any other change only rebuilds the preview.
        s.AddReset(RegenerateQuartzeHome);
        s.AddChanged(CleanQuartzeHome);

        Regenerate();
    }

    protected override IRefreshable GetView() 
    { 
        return settings; 
    }

    private void CleanQuartzeHome(object? sender, EventArgs e)
    {
        Regenerate();
    }

    private void GenerateQuartzeHome(SettingsLoadedMessage t)
    {
        settings.SetSpacing(Workspace.GetMachine().SizeZ / 2f);
        settings.SetOffset(Workspace.GetCriticalAngle() + 5f);

        Regenerate();
    }

    private void RegenerateQuartzeHome(object? sender, EventArgs e)
    {
        ItemCommands.EnterEditMode();

        string namePrefix = StringTable.lkx(-1394791347);
        float height = settings.GetSpacing();

        // The part name is a fixed prefix, then the height formatted with a string-table format,
        // then a fixed suffix.
        StlModel fStl = new StlModel(namePrefix + height.ToString(StringTable.lkx(-1394829374)) +
                                     StringTable.lkx(-1394823200));

        // Unlike the preview, the placed part includes the recursive cross-bracing.
        SurfaceMesh mesh = GenerateHomePart(true);

        fStl.GetMeshItems().Clear();
        fStl.GetMeshItems().Add(mesh);
        // Original size comes from the mesh's local bounds after the mesh replaces all previous
        // mesh items.
        fStl.SetOriginalSize(mesh.GetLocalBounds().GetSize());
        fStl.GetVolume();
        fStl.UpdateVerticesNormals();
        fStl.SetPartState(PartState.Floor);
        fStl.AssignPickIds();
        fStl.PlaceNewPart();

        ActionBatch addObjectAction =
            new ActionBatch();
            
        addObjectAction.Add(new CopyItem(fStl));

        // The confirmation prompt appears only when a floor part already exists, because && skips
        // Validate otherwise. On confirmation, each existing floor gets a GroupOperation in the
        // same batch as the new copy.
        if (Workspace.Stls.Where(x => x.GetPartState() == PartState.Floor).Count() > 0 &&
            AppHost.GetTheme().Validate(ResourceStrings.FloorQuestionTitle(), ResourceStrings.PlaceFloorQuestion()))
        {
            foreach (StlModel c in Workspace.Stls.Where(x => x.GetPartState() == PartState.Floor))
            {
                addObjectAction.Add(new GroupOperation(c));
            }
        }
            
        // The batch runs as one scene command, so the new part and any grouping go through
        // together.
        Workspace.Scene.ExecuteCommand(addObjectAction, false);

        ItemCommands.ExitEditMode();
    }

    private SurfaceMesh GenerateHomePart(bool withOctaves)
    {
        List<Mesh2> shapes = new List<Mesh2>();

        float wallThickness = settings.GetScaleX();

        double angle = settings.GetOffset();

        float height = settings.GetSpacing();

        float margin = Workspace.GetMachine().SizeX / 100f;

        float areaX = Workspace.GetMachine().SizeX - Workspace.GetMachine().DeadzoneXmin - Workspace.GetMachine().DeadzoneXmax;
        float areaY = Workspace.GetMachine().SizeY - Workspace.GetMachine().DeadzoneYmin - Workspace.GetMachine().DeadzoneYmax;

        if (!Workspace.GetMachine().SectionDeadZone)
        {
            areaX = Workspace.GetMachine().SizeX;
            areaY = Workspace.GetMachine().SizeY;
        }

        int stepsX = settings.GetSteps();
        int stepsY = settings.GetDelay();

        float minThickness = settings.GetRotation();

        // Four times the minimum thickness; OctaveHomeSurface stops subdividing once both half
        // sizes fall to this.
        float minCellSize = minThickness * 4f;

        // Margin is 1% of machine X size. Example: width 120 gives margin 1.2, and with wall 2 and
        // 4 steps each cell is (120 - 2.4 - 2) / 4 = 28.9.
        float cellX = (areaX - 2f * margin - wallThickness) / stepsX;

        float cellY = (areaY - 2f * margin - wallThickness) / stepsY;

        double riseX = Math.Tan(angle * (Math.PI / 180.0)) * cellX;

        double riseY = Math.Tan(angle * (Math.PI / 180.0)) * cellY;

        // Brace drop below the top: at 50 degrees tan is about 1.192, so a 28.9 cell gives about
        // 34.4; the larger of the two axes is used for every brace.
        float rise = (float)Math.Max(riseX, riseY);
            
        // Nodes start at minus half the machine size plus the minimum dead zone, the margin and
        // half a wall, so pillars sit inside the margin.
        float posX = -(Workspace.GetMachine().SizeX / 2f) + Workspace.GetMachine().DeadzoneXmin + margin + wallThickness / 2f;

        float posY = -(Workspace.GetMachine().SizeY / 2f) + Workspace.GetMachine().DeadzoneYmin + margin + wallThickness / 2f;

        // The loops are inclusive, so stepsX+1 by stepsY+1 nodes surround stepsX by stepsY cells.
        for (int x = 0; x <= stepsX; x++)
        {
            for (int y = 0; y <= stepsY; y++)
            {
                bool evenX = x % 2 == 0;

                bool evenY = y % 2 == 0;

                // Pillars go only where x and y share parity, a checkerboard: on (0,0) and (1,1)
                // but not on (0,1).
                if (evenX && evenY || !evenX && !evenY)
                {
                    ShapeBox pillar =
                        new ShapeBox(Workspace.GetSettings().NodeLineColor,
                            new Vector33(posX, posY, 0f),
                            new Vector33(posX, posY, height),
                            wallThickness,
                            wallThickness,
                            false,
                            false);

                    shapes.Add(pillar);

                    // Each pillar gets up to four half-wall-thick triangles toward its neighbours.
                    // Each runs from rise below the pillar top up to the top, and out to the next
                    // node plus half a wall. The edge tests drop any brace that would leave the
                    // grid.
                    if (x < stepsX)
                    {
                        ThickTriangle wall =
                            new ThickTriangle(Workspace.GetSettings().NodeLineColor,
                                new Vector33(posX, posY, height - rise),
                                new Vector33(posX + cellX + wallThickness / 2f, posY, height),
                                new Vector33(posX, posY, height),
                                wallThickness / 2f,
                                false,
                                false);

                        shapes.Add(wall);
                    }

                    if (x > 0)
                    {
                        ThickTriangle wall =
                            new ThickTriangle(Workspace.GetSettings().NodeLineColor,
                                new Vector33(posX, posY, height - rise),
                                new Vector33(posX - cellX - wallThickness / 2f, posY, height),
                                new Vector33(posX, posY, height),
                                wallThickness / 2f,
                                false,
                                false);

                        shapes.Add(wall);
                    }

                    if (y < stepsY)
                    {
                        ThickTriangle wall =
                            new ThickTriangle(Workspace.GetSettings().NodeLineColor,
                                new Vector33(posX, posY, height - rise),
                                new Vector33(posX, posY + cellY + wallThickness / 2f, height),
                                new Vector33(posX, posY, height),
                                wallThickness / 2f,
                                false,
                                false);

                        shapes.Add(wall);
                    }

                    if (y > 0)
                    {
                        ThickTriangle wall =
                            new ThickTriangle(Workspace.GetSettings().NodeLineColor,
                                new Vector33(posX, posY, height - rise),
                                new Vector33(posX, posY - cellY - wallThickness / 2f, height),
                                new Vector33(posX, posY, height),
                                wallThickness / 2f,
                                false,
                                false);

                        shapes.Add(wall);
                    }
                }

                // Cross-bracing is added per cell, so the last node row and column, which have no
                // cell beyond them, are skipped. Thickness starts at a sixth of the wall and drop
                // at a little under half the rise.
                if (x < stepsX && y < stepsY && withOctaves)
                {
                    OctaveHomeSurface(shapes,
                        posX,
                        posY,
                        cellX,
                        cellY,
                        wallThickness / 6f,
                        height,
                        rise / 2.05f,
                        minCellSize,
                        minThickness);
                }

                posY += cellY;
            }

            posY = -(Workspace.GetMachine().SizeY / 2f) + Workspace.GetMachine().DeadzoneYmin + margin + wallThickness / 2f;

            posX += cellX;
        }

        SurfaceMesh mesh =
            SurfaceMesh.JoinMeshes(shapes, Workspace.GetSettings().NodeLineColor);

        BoundingBox2 bounds =
            Workspace.GetMachine().GetBuildArea();

        // The small expansion keeps vertices lying on the boundary from being reported.
        bounds.Expand(0.001f);

        // Only the first vertex outside the area logs a warning and the scan then stops, so each
        // call adds at most one warning.
        foreach (Vector33 vertex in mesh.GetVertices())
        {
            if (bounds.Contains(vertex))
                continue;

            AppHost.GetLogger().AddItem(ResourceStrings.FloorNotPlacedEverywhere(), MessageKind.Warning,
                ItemGroup.Floor);

            break;
        }

        mesh.isFloorMesh = true;

        return mesh;
    }

    private void Regenerate()
    {
        // isUpdating stays true only while the preview is being rebuilt.
        isUpdating = true;

        // Old floor warnings are removed first so that only those from this build remain.
        ClearFloorMessages();

        AppHost.GetStorage().Canvas.ClearPreview(true);

        SurfaceMesh preview = GenerateHomePart(false);

        AppHost.GetStorage().Canvas.AddPreviewMesh(preview, default(Matrix4?));

        isUpdating = false;

        AppHost.GetStorage().Canvas.Redraw(false);
    }

    private void ClearFloorMessages()
    {
        AppHost.GetLogger().DeleteFor(ItemGroup.Floor);
    }

    private void OctaveHomeSurface(List<Mesh2> shapes, float left, float bottom,
        float width, float depth,
        float thickness, float top, float drop, float minCellSize, float minThickness)
    {
        // Draws a cross of four vertical triangles in the cell: two at mid X from the front and
        // back edges and two at mid Y from the left and right edges. Each ends an inset of
        // width/12 past the centre, so the pieces overlap.
        float inset = width / 12f;

        // Thickness never drops below minThickness at any level, even though each recursion halves
        // it.
        thickness = Math.Max(minThickness, thickness);
        ThickTriangle wall1 = new ThickTriangle(
            Workspace.GetSettings().NodeLineColor,
            new Vector33(left + width / 2f, bottom, top - drop),
            new Vector33(left + width / 2f, bottom + depth / 2f + inset, top),
            new Vector33(left + width / 2f, bottom, top), thickness, false, false);
        shapes.Add(wall1);

        ThickTriangle wall2 = new ThickTriangle(
            Workspace.GetSettings().NodeLineColor,
            new Vector33(left + width / 2f, bottom + depth, top - drop),
            new Vector33(left + width / 2f, bottom + depth / 2f - inset, top),
            new Vector33(left + width / 2f, bottom + depth, top), thickness, false, false);
        shapes.Add(wall2);

        ThickTriangle wall3 =
            new ThickTriangle(Workspace.GetSettings().NodeLineColor,
                new Vector33(left, bottom + depth / 2f, top - drop),
                new Vector33(left + width / 2f + inset, bottom + depth / 2f, top),
                new Vector33(left, bottom + depth / 2f, top), thickness, false, false);

        shapes.Add(wall3);
        ThickTriangle wall4 = new ThickTriangle(
            Workspace.GetSettings().NodeLineColor,
            new Vector33(left + width, bottom + depth / 2f, top - drop),
            new Vector33(left + width / 2f - inset, bottom + depth / 2f, top),
            new Vector33(left + width, bottom + depth / 2f, top), thickness, false, false);
        shapes.Add(wall4);

        float halfWidth = width / 2f;

        float halfDepth = depth / 2f;

        // Recursion into the four quadrants continues while either half exceeds minCellSize.
        // Example with minCellSize 2 and a 28.9 x 16 cell: widths go 28.9, 14.45, 7.2, 3.6 and
        // depths 16, 8, 4, 2. At 3.6 x 2 the halves are 1.8 and 1, so recursion stops after four
        // levels.
        if (halfDepth > minCellSize || halfWidth > minCellSize)
        {
            OctaveHomeSurface(shapes, left, bottom, halfWidth, halfDepth, thickness / 2f, top,
                drop / 2f, minCellSize, minThickness);
            OctaveHomeSurface(shapes, left + halfWidth, bottom, halfWidth, halfDepth, thickness / 2f,
                top, drop / 2f, minCellSize, minThickness);
            OctaveHomeSurface(shapes, left + halfWidth, bottom + halfDepth, halfWidth, halfDepth,
                thickness / 2f, top, drop / 2f, minCellSize, minThickness);
            OctaveHomeSurface(shapes, left, bottom + halfDepth, halfWidth, halfDepth, thickness / 2f,
                top, drop / 2f, minCellSize, minThickness);
        }
    }

    public override void Dispose()
    {
        ClearFloorMessages();
        
        MessageBus.GetInstance().ForEachBatch<SettingsLoadedMessage>(
            new Action<SettingsLoadedMessage>(GenerateQuartzeHome));
        
        // Writes the tooltip back into UIAddFloor, mirroring the constructor, which read it from
        // there.
        Workspace.GetSettings().UIAddFloor = settings.GetTooltip();
        
        AppHost.GetStorage().Canvas.ClearPreview(true);
        AppHost.GetStorage().Canvas.Redraw(false);
    }
}
