/*
 * Builds a light-mask calibration workflow for one machine on top of an IMaterialPanel view. The
 * constructor sizes a cell grid from the plate shape, wires view events to handlers and starts an
 * asynchronous material-list request whose result repopulates the view. A mask request
 * (OnSupportChanged) returns icon and thumbnail bitmaps plus a MaskMode, which are stored and
 * later used either to save a flipped PNG as the machine's custom mask (OnPlacementChanged) or to
 * build a grid of test meshes with a matching print profile (OnDetailsChanged). Every callback
 * from a PrintJob reaches the view only through ItemCommands.QueueAction.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Win32;
using System.IO;

using System.Windows.Forms;

using MiteZa.fsettings.v2;
using MiteZa.objects;


internal sealed class LightMaskPresenter : PresenterBase

{
    

    public readonly IMaterialPanel View;


    public readonly MiteZa.fsettings.Machine SelectedMachine;


    /// <summary>
    /// Set in OnTestCompleted from the mask result, with Unknown replaced by Normal, and read by
    /// OnPlacementChanged to decide which flips to apply before saving.
    /// </summary>
    public MaskMode MaskMode;



    public LightMaskPresenter(IMaterialPanel view, MiteZa.fsettings.Machine machine)

    {
        View = view;
        SelectedMachine = machine;

        // The display name wraps the machine name between two lkx fragments, and printing stays
        // off until a mask result arrives.
        View.SetDisplayName(ResourceStrings.LightMaskOf() + StringTable.lkx(-1394825489) + machine.Name + StringTable.lkx(-1394825497));
        View.SetPrintable(false);

        // OnDetailsChanged uses GetLayerIndex as the cell count along X and GetMaxLayers as the
        // count along Y, so a wider-than-deep plate gets 8 columns by 6 rows and any other plate 6
        // by 8.
        if (machine.SizeX > machine.SizeY)

        {

            view.SetLayerIndex(8);
            view.SetMaxLayers(6);

        }


        else

        {

            view.SetLayerIndex(6);
            view.SetMaxLayers(8);

        }


        // A material counts as editable only when its id is Guid.Empty; the title is cleared first
        // so a non-editable material is left with an empty title.
        view.AddNameChanged((sender, e) =>

                          {


                              View.SetMaterialTitle(string.Empty);

                              Guid x = View.GetMaterialId();


                              View.SetEditable(x.Equals(Guid.Empty));


                              if (View.IsEditable())
                                  
                                  
                                  View.SetMaterialTitle(ResourceStrings.MaterialTitle());
                                      

                          });


        view.AddPreviewChanged(OnPreviewChanged);

        view.AddMaterialsChanged(OnMaterialsChanged);

        // A layers change only shows a saved notice through the theme and changes no state.
        view.AddLayersChanged((sender, e) =>
        {


            AppHost.GetTheme().Emit(ResourceStrings.LightMaskSaved(), ResourceStrings.LightMaskCaption());


        });

        view.AddDetailsChanged(OnDetailsChanged);

        view.AddSupportChanged(OnSupportChanged);

        view.AddPlacementChanged(OnPlacementChanged);

        // The icon and thumbnail handlers do nothing when the bitmap is null; otherwise the writer
        // is disposed right after its single Save call.
        view.AddIconChanged((sender, e) =>
        {

            if (view.GetIcon() != null)

            {

                using (IImageWriter writer = AppHost.Host.GetSceneService())

                {

                    writer.Save(view.GetIcon(), string.Empty);

                }

            }

        });

        view.AddThumbnailChanged((sender, e) =>
        {

            if (view.GetThumbnail() != null)

            {

                using (IImageWriter writer = AppHost.Host.GetSceneService())

                {

                    writer.Save(view.GetThumbnail(), string.Empty);

                }

            }

        });
        

        // Runs after every handler is attached, so events raised while the material list loads are
        // already handled.
        InitializeHost();



        InitializeMachineSettings();

    }

    

    private void OnMaterialsChanged(object sender, EventArgs e)

    {

       
            

        AppHost.GetTheme().Emit(ResourceStrings.LightMaskLoaded(), ResourceStrings.LightMaskCaption());

    }


    private void OnPlacementChanged(object sender, EventArgs e)

    {

        // Without an icon from a mask request there is nothing to save, and the view stays open.
        if (View.GetIcon() == null)

        {

            return;

        }

        


        // The flips below work on this copy, so the icon shown in the view keeps its orientation.
        SKBitmap bitmap = View.GetIcon().Copy();

        Guid id = Guid.NewGuid();


        string path = PathBuilder.CreateUniqueId(id.ToString() + StringTable.lkx(-1394808924), SelectedMachine.Id);


        // MirrorBoth matches both conditions and is flipped on both axes; Normal gets no flip.
        if (MaskMode == MaskMode.MirrorBoth || MaskMode == MaskMode.MirrorHorizontal)

        {

            DrawingHelpers.FlipHorizontal(bitmap);

        }


        if (MaskMode == MaskMode.MirrorVertical || MaskMode == MaskMode.MirrorBoth)

        {

            DrawingHelpers.FlipVertical(bitmap);

        }


        // The path gets a fresh GUID each time, so each save writes a new file, encoded at quality
        // 100.
        using (var fs = new FileStream(path, FileMode.OpenOrCreate))

        {


            bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).SaveTo(fs);

        }


        // The machine object now points at the new file, and the view is closed only after the
        // write finishes.
        SelectedMachine.LightMaskCustomPath = path;

        View.Close();

    }


    private void OnSupportChanged(object sender, EventArgs e)

    {

        


        // Nothing is requested when the dialog returns false; the chosen path is decoded into the
        // bitmap sent with the request.
        if (AppHost.Diagnostics.ShowDialog(AppHost.GetLanguageLinks(), true, false, ResourceStrings.SaveProjectTitle(), -1))

        {

            SKBitmap bitmap = SKBitmap.Decode(AppHost.Diagnostics.GetPath());



            View.SetDescription(ResourceStrings.SentText() + StringTable.lkx(-1394790731));

            PrintJob job = new PrintJob();

            // Progress reaches OnTestProgress and the outcome reaches OnTestCompleted, which
            // stores the returned images and mode.
            job.RequestLightMask(

                201,

                View.GetMaterialId(),

                SelectedMachine.TypeId,

                bitmap,

                SelectedMachine.PixelsX,

                SelectedMachine.PixelsY,

                View.GetLightEngineLayout(),

                View.IsActive(),

                View.IsCompressed(),

                View.GetMaterialName(),

                new LogMessageHandler(OnTestProgress),

                new CompletionCallback(OnTestCompleted)

                );

        }


    }


    private void OnDetailsChanged(object sender, EventArgs e)

    {

        byte[] data = AppHost.GetNavigator().LoadBytes(StringTable.lkx(-1394791122));

        ItemCommands.EnterEditMode();



        // The grid is built between EnterEditMode and ExitEditMode, and the item is added to the
        // scene in between.
        using (MemoryStream stream = new MemoryStream(data))

        {

            ImportReader reader = new ImportReader(null, null);

            SurfaceMesh mesh = (SurfaceMesh)reader.ReadWrappedMesh(stream);





            // On landscape plates the source mesh is turned 90 degrees about Z so it lines up with
            // the wider grid.
            if (SelectedMachine.SizeX > SelectedMachine.SizeY)

                mesh.AppendTransform(Mate.AxisRotation(0f, 0f, 90f, Vector33.Empty2));





            Vector33 bounds = mesh.GetWorldBounds().GetSize();



            // Either 0 or 1, added to both cell divisors below and used again to move the grid
            // start inward by half a cell.
            int two = 0;





            if (View.GetLightEngineLayout() == MiteZa.fui.uvmask.LightEngineLayout.LEDArrayHalfPadded)

                two = 1;





            // SizeX and SizeY are floats, so the cell size keeps its fraction and the cells span the
            // plate. With the half-padded LED layout one extra cell is added to each axis, leaving
            // half a cell of margin on each side.
            float cellWidth = SelectedMachine.SizeX / (View.GetLayerIndex() + two);

            float cellHeight = SelectedMachine.SizeY / (View.GetMaxLayers() + two);


            float halfWidth = cellWidth / 2f;
            float halfHeight = cellHeight / 2f;


            // Each copy is fitted into half a cell, with the smaller ratio keeping the aspect.
            // Example: a 120 by 60 plate with 8 by 6 cells gives 15 by 10 cells; a 10 by 10 mesh
            // gives ratios 0.75 and 0.5, so 0.5 is used.
            float scaleX = halfWidth / bounds.X;
            float scaleY = halfHeight / bounds.Y;


            float scale = Math.Min(scaleX, scaleY);


            // The combined scale is passed for X and Y with 1 for Z, and the resulting bounds are
            // read back to size the alignment crosses.
            mesh.AppendTransform(Mate.Displacement(scale, scale, 1f, Vector33.Empty2));

            Vector33 scaledBounds = mesh.GetWorldBounds().GetSize();








            // The grid start is half the plate size below zero on each axis.
            float x = -SelectedMachine.SizeX / 2f;

            float y = -SelectedMachine.SizeY / 2f;


            if (View.GetLightEngineLayout() == MiteZa.fui.uvmask.LightEngineLayout.LEDArrayHalfPadded)

            {

                x += cellWidth / 2f;

                y += cellHeight / 2f;

            }



            List<Mesh2> modify = new List<Mesh2>();



            for (int i = 0; i < View.GetLayerIndex(); i++)

            {

                for (int j = 0; j < View.GetMaxLayers(); j++)

                {

                    // Cell centres: with x = -60 and a width of 15, i = 0 gives -52.5 and i = 1
                    // gives -37.5.
                    float xp = x + (i + 0.5f) * cellWidth;

                    float yp = y + (j + 0.5f) * cellHeight;











                   
                    Mesh2 copy = mesh.Copy();

                    // Each copy is moved by the negated centre, so the source mesh stays untouched
                    // and is copied again for every cell.
                    copy.AppendTransform(Mate.Translation(-xp, -yp, 0f));



                    modify.Add(copy);

                }

            }


            // These are the cell corners after the first and before the last cell on each axis,
            // since x is the grid start rather than the first cell centre; a cross there, no larger
            // than a marker, fits the half-cell gap between the markers. With fewer than three
            // cells on an axis, the marks overlap or swap sides.
            float xRight = x + cellWidth;

            float xLeft = x + cellWidth * (View.GetLayerIndex() - 1);

            float yTop = y + cellHeight;

            float yBottom = y + cellHeight * (View.GetMaxLayers() - 1);



            var size = new Vector33(scaledBounds.X, scaledBounds.Y, scaledBounds.Z);


            // The bar thickness is one twelfth of the smaller cell side; 10 by 15 cells give about
            // 0.83.
            var thickness = Math.Min(cellHeight / 12f, cellWidth / 12f);



            // Three crosses are added, at the lower-right, lower-left and upper-left positions,
            // each made of one bar as wide as the scaled mesh and one as tall.
            ShapeBox alignmentCellLT = new ShapeBox(SKColors.Gray, new Vector33(xRight, yBottom, 0f), new Vector33(xRight, yBottom, size.Z), size.X, thickness, false, false);
            ShapeBox alignmentCellRT = new ShapeBox(SKColors.Gray, new Vector33(xRight, yBottom, 0f), new Vector33(xRight, yBottom, size.Z), thickness, size.Y, false, false);
            modify.Add(alignmentCellLT);
            modify.Add(alignmentCellRT);



            alignmentCellLT = new ShapeBox(SKColors.Gray, new Vector33(xLeft, yBottom, 0f), new Vector33(xLeft, yBottom, size.Z), size.X, thickness, false, false);
            alignmentCellRT = new ShapeBox(SKColors.Gray, new Vector33(xLeft, yBottom, 0f), new Vector33(xLeft, yBottom, size.Z), thickness, size.Y, false, false);
            modify.Add(alignmentCellLT);
            modify.Add(alignmentCellRT);



            alignmentCellLT = new ShapeBox(SKColors.Gray, new Vector33(xLeft, yTop, 0f), new Vector33(xLeft, yTop, size.Z), size.X, thickness, false, false);
            alignmentCellRT = new ShapeBox(SKColors.Gray, new Vector33(xLeft, yTop, 0f), new Vector33(xLeft, yTop, size.Z), thickness, size.Y, false, false);
            modify.Add(alignmentCellLT);
            modify.Add(alignmentCellRT);





            // The joined mesh holds every cell copy and all six bars as one model for the scene
            // command.
            SurfaceMesh combined = SurfaceMesh.JoinMeshes(modify, null);

            




            CopyItem item = new CopyItem(new StlModel(StringTable.lkx(-1394791140), combined));

            Workspace.Scene.ExecuteCommand(item, false);





            // An existing profile whose name contains the lkx string is reused; otherwise the
            // first profile is cloned for this machine, renamed and added to the machine's list.
            var printProfile = SelectedMachine.printprofiles.Where(xx => xx.PName.Contains(StringTable.lkx(-1394791095))).FirstOrDefault();

            if (printProfile == null)

            {

                printProfile = SelectedMachine.printprofiles.FirstOrDefault().CloneFor(SelectedMachine.Id, string.Empty);



                printProfile.PName = StringTable.lkx(-1394791095);



                SelectedMachine.printprofiles.Add(printProfile);

            }



            // The exposure times come from the values OnPreviewChanged derives, with a single
            // bottom layer.
            printProfile.LayerThickness = 50f;

            printProfile.ExposureTime = View.GetColorIndex();

            printProfile.ExposureNrOfBottomLayers = 1;

            printProfile.ExposureTimeBottom = View.GetDensity();





            // Edit mode is closed before the view closes, and the machine and profile are selected
            // last so the workspace shows the new profile.
            ItemCommands.ExitEditMode();



            

            View.Close();




            Workspace.SelectMachine(printProfile.PMachineId);

            Workspace.SelectPrintProfile(printProfile.PId);



        }

         

    }
        

    private void OnPreviewChanged(object sender, EventArgs e)

    {

        

        // Integer division: a sort index of 90 gives a density of 45 and a color index of 3, while
        // 1 gives 0 and both are raised to 1.
        int half = View.GetSortIndex() / 2;


        View.SetDensity(Math.Max(1, half));

        View.SetColorIndex(Math.Max(1, View.GetSortIndex() / 30));

    }








    public void InitializeMachineSettings()

    {


        // Selection stays off until OnRequestCompleted fills the material list.
        View.SetSelected(false);

        View.SetDescription(ResourceStrings.LightMaskFor() + StringTable.lkx(-1394820649) + ResourceStrings.ActiveMachineText());

        new PrintJob().RequestMaterialList(201, new LogMessageHandler(OnRequestProgress), new CompletionCallback(OnRequestCompleted), true);

    }



    protected void InitializeHost()

    {

        Workspace.GetSliceCache();

    }


    public void OnShown()

    {



    }


    public void Shutdown()

    {

        View.ShowDialog();

    }




    private void OnTestProgress(string message, int current, int total, string detail)

    {


        // The progress message reaches the view only as a queued action.
        Action action = delegate ()

        {


            View.SetDescription(message);

            

        };


        ItemCommands.QueueAction(action);


    }


    private void OnTestCompleted(bool failed, object result, string message)

    {


        Action action = delegate ()

                    {


                        AppHost.GetTheme().Delete(message);


                        View.SetDescription(string.Empty);


                        if (!failed && result != null)

                        {

                            // The result is expected to hold the icon first, the thumbnail second
                            // and the mask mode third.
                            var images = (Tuple<SKBitmap, SKBitmap, MaskMode>)result;


                            View.SetThumbnail(images.Item2);

                            View.SetIcon(images.Item1);


                            MaskMode = images.Item3;


                            // An Unknown mode still keeps the images, but a warning is shown and
                            // Normal is stored, so a later save applies no flip.
                            if (images.Item3 == MaskMode.Unknown)
                            {


                                AppHost.GetTheme().ShowWarning(ResourceStrings.LightMaskLoadFailed());


                                MaskMode = MaskMode.Normal;

                            }


                            // Printing is enabled only on success with a non-null result;
                            // otherwise only the description is cleared.
                            View.SetPrintable(true);

                        }


                    };



        ItemCommands.QueueAction(action);


    }


    private void OnRequestProgress(string message, int current, int total, string detail)

    {


        Action action = delegate ()

                    {

                        View.SetDescription(message);

                    };



        ItemCommands.QueueAction(action);


    }


    private void OnRequestCompleted(bool failed, object result, string message)

    {


        Action action = delegate ()

        {

            AppHost.GetTheme().Delete(message);
            

            // A failed request or a null result leaves the list empty, and the view is still
            // filled and selection turned back on in every case.
            var list = new List<MaterialDto>();

            if (!failed)

            {

                if (result != null)

                {

                    list.AddRange((List<MaterialDto>)result);

                }

            }


            View.SetMaterials(list);


            View.SetDescription(string.Empty);


            View.SetSelected(true);


        };


        ItemCommands.QueueAction(action);

    }


}
