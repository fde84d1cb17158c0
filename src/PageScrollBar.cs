/*
 * Vertical page scrollbar that holds a start index and, in range mode, an end index over
 * GetPageCount() pages. int.MinValue and int.MaxValue mean "unset" and park a thumb in rest slots
 * above and below the track. Pointer input comes in three steps: SetPointer on press starts a
 * thumb drag, UpdateHover moves it, and HandleClick on release ends it or handles a jump or tap.
 * HandleWheel and HandleKey step the indices instead. Every index change goes through
 * SetStartValue/SetEndValue, which clamp, keep a minimum gap and can refresh the baked label
 * textures and raise the range-changed handlers.
 */
using System;
using MiteZa.fservices;
using SkiaSharp;

public sealed class PageScrollBar : ToolbarItemBase
{

	#region Private Fields Section

	/// <summary>
	/// Number of pages the track spans; positions divide by this minus one, so the last index sits
	/// exactly at the track's bottom end.
	/// </summary>
	private int _maxTimelinePoints;
	/// <summary>
	/// End index, or int.MaxValue when unset, which places the end thumb in the bottom rest slot.
	/// </summary>
	private int _pointsEnd;
	/// <summary>
	/// Start index, or int.MinValue when unset, which places the start thumb in the top rest slot.
	/// </summary>
	private int _pointsStart;

	private EventHandler _rangeChanged;
	private EventHandler _selectionChanged;
	private EventHandler _tapped;

	private bool _isRangeMode;
	private bool _isDraggingStart;
	private bool _isDraggingEnd;
	private BitmapTexture _startThumb;
	private BitmapTexture _endThumb;
	private BitmapTexture _startLabel;
	private BitmapTexture _endLabel;
	private BitmapTexture _sliderColumnBitmap;
	private BitmapTexture _modeSwitchBitmap;
	private BitmapTexture _modeSwitchBitmapHighlighted;
	/// <summary>
	/// Label size is derived from Width in UpdateLayout: 5×16 by 3×16, giving 80×48 pixels.
	/// </summary>
	private int _labelWidth;
	private int _labelHeight;
	/// <summary>
	/// Index the dragged thumb had when the press began; UpdateHover adds the pointer's pixel
	/// offset, converted to steps, to this value.
	/// </summary>
	private int _dragStartIndex = -1;

	#endregion

	public bool isOneBased = true;

	/// <summary>
	/// Order matters here: Host must be set before UpdateLayout reads the view size, and
	/// UpdateLayout must run before the thumb and label bitmaps are rendered, because their sizes
	/// come from Width and _labelWidth/_labelHeight. TextColor is set first because those bitmaps
	/// bake it in.
	/// </summary>
	public PageScrollBar(CanvasController controller, bool rangeMode)
	{
		SetRangeMode(rangeMode);
		Host = controller;
		SetPageCount(1000);
		// Both indices start at their sentinels, so no selection is active until input moves a
		// thumb.
		SetStartIndex(int.MinValue);
		SetEndIndex(int.MaxValue);
		TextColor = RenderDefaults.GetPrimaryTextColor();
		UpdateLayout();
		RenderThumb(false, false);
		RenderThumb(true, false);
		RefreshHandleImages();
		RefreshPinImages();
		// OnLayersChanged is handed to the message bus's ForEachItem for LayersChangedMessage;
		// ReleaseResources passes the same method to ForEachBatch.
		MessageBus.GetInstance().ForEachItem<LayersChangedMessage>(new Action<LayersChangedMessage>(OnLayersChanged));
	}

	public int GetPageCount()
	{
		return _maxTimelinePoints;
	}

	public void SetPageCount(int count)
	{
		_maxTimelinePoints = count;
	}

	private int GetEndIndex()
	{
		return _pointsEnd;
	}

	private void SetEndIndex(int index)
	{
		_pointsEnd = index;
	}

	private int GetStartIndex()
	{
		return _pointsStart;
	}

	private void SetStartIndex(int index)
	{
		_pointsStart = index;
	}

	public void AddRangeChanged(EventHandler handler)
	{
		_rangeChanged += handler;
	}

	public void RemoveRangeChanged(EventHandler handler)
	{
		_rangeChanged -= handler;
	}

	public void AddSelectionChanged(EventHandler handler)
	{
		_selectionChanged += handler;
	}

	public void RemoveSelectionChanged(EventHandler handler)
	{
		_selectionChanged -= handler;
	}

	public void AddTapped(EventHandler handler)
	{
		_tapped += handler;
	}

	public void RemoveTapped(EventHandler handler)
	{
		_tapped -= handler;
	}

	public bool IsRangeMode()
	{
		return _isRangeMode;
	}

	public void SetRangeMode(bool rangeMode)
	{
		_isRangeMode = rangeMode;
	}

	/// <summary>
	/// Adds 16 pixels below the track for the 16×16 mode-switch panel that Draw places at Top +
	/// Height when not looping, so HitTest includes that panel.
	/// </summary>
	private int GetButtonExtent()
	{
		int extent = 0;
		if (!Workspace.GetActive().GetIsLooping())
		{
			extent = 16;
		}
		return extent;
	}

	private void OnLayersChanged(LayersChangedMessage message)
	{
		// The refresh is queued through ItemCommands rather than run inline in the message
		// callback.
		ItemCommands.QueueAction(new Action(() =>
		{
			RefreshTrackImage();
			AppHost.GetStorage().ScheduleCleanup(false, false);
		}));
	}

	public override void Relayout()
	{
		UpdateLayout();
	}

	/// <summary>
	/// In range mode either thumb leaving its rest slot counts as a selection; in single mode only
	/// the start thumb matters.
	/// </summary>
	public bool IsSelectionActive()
	{
		if (IsRangeMode())
		{
			if (GetStartIndex() != int.MinValue)
			{
				return true;
			}
			return GetEndIndex() != int.MaxValue;
		}
		return GetStartIndex() != int.MinValue;
	}

	/// <summary>
	/// Anchors the bar 40 pixels from the view's right edge, with 60 pixels of margin at the top
	/// and bottom. Width is fixed at 16, which also sets the thumb and rest-slot size.
	/// </summary>
	private void UpdateLayout()
	{
		float unit = 10f;
		Left = Host.GetViewWidth() - 4f * unit;
		Top = 6f * unit;
		Height = Host.GetViewHeight() - 12f * unit;
		Width = 16f;
		_labelWidth = (int)(Width * 5f);
		_labelHeight = (int)(Width * 3f);
		RefreshTrackImage();
	}

	private void OnRangeChanged(EventArgs e)
	{
		_rangeChanged?.Invoke(this, e);
	}

	private void OnSelectionChanged(EventArgs e)
	{
		_selectionChanged?.Invoke(this, e);
	}

	/// <summary>
	/// The top rest slot covers [Top, Top+Width], and the track starts at Top+Width. Example with
	/// Height 500, Width 16 and 1000 pages: the track length is 452, index 999 maps to Top+468, and
	/// the int.MaxValue slot is at Top+484.
	/// </summary>
	private Vector2 GetThumbPosition(int index)
	{
		if (index == int.MaxValue)
		{
			return new Vector2(Left, Top + Height - Width);
		}
		if (index == int.MinValue)
		{
			return new Vector2(Left, Top);
		}
		return new Vector2(Left, Top + Width + GetTrackLength() * index / (GetPageCount() - 1));
	}

	private bool IsOverThumb(int x, int y, bool isEnd)
	{
		Vector2 position = GetThumbPosition(isEnd ? GetEndIndex() : GetStartIndex());
		// The box test uses Width for both sides, since thumbs are square.
		return x <= position.X + Width && x >= position.X && (y <= position.Y + Width && y >= position.Y);
	}

	public override bool HitTest(int x, int y)
	{
		if (!(x <= Left + Width))
		{
			return false;
		}
		if (x >= Left)
		{
			return y <= Top + Height + GetButtonExtent() && y >= Top;
		}
		return false;
	}

	/// <summary>
	/// Wheel input is ignored during a drag. Each 120 units of delta is one step, and integer
	/// division truncates, so a delta of 60 gives zero steps and returns false. Positive deltas
	/// increment the start index.
	/// </summary>
	public override bool HandleWheel(int x, int y, int delta)
	{
		if (!HitTest(x, y))
		{
			return false;
		}
		if (_isDraggingStart || _isDraggingEnd)
		{
			return false;
		}
		int steps = delta / 120;
		if (steps == 0)
		{
			return false;
		}
		for (int i = 0; i < Math.Abs(steps); i++)
		{
			if (steps < 0)
			{
				DecrementStart();
			}
			else
			{
				IncrementStart();
			}
		}
		return true;
	}

	/// <summary>
	/// Pixels per page. Example: 452 / 999 ≈ 0.4525 with the sizes above.
	/// </summary>
	private float GetStepSize()
	{
		return GetTrackLength() / (GetPageCount() - 1);
	}

	/// <summary>
	/// Three thumb sizes are taken from the height: one for the top rest slot and two at the
	/// bottom, so a thumb at the last index still fits above the bottom slot.
	/// </summary>
	private float GetTrackLength()
	{
		return Height - 3f * Width;
	}

	/// <summary>
	/// PageUp, Home and Up step +1; PageDown, End and Down step -1. In single mode every one of
	/// these moves the start index. In range mode the page and arrow keys move the end index, while
	/// Home and End move the start index.
	/// </summary>
	public override bool HandleKey(MiteZa.fservices.KeyService.FKey key)
	{
		int direction = 0;
		if (key == MiteZa.fservices.KeyService.FKey.PageUp || (key == MiteZa.fservices.KeyService.FKey.Home || key == MiteZa.fservices.KeyService.FKey.Up))
		{
			direction = 1;
		}
		else if (key == MiteZa.fservices.KeyService.FKey.PageDown || key == MiteZa.fservices.KeyService.FKey.End || key == MiteZa.fservices.KeyService.FKey.Down)
		{
			direction = -1;
		}
		if (direction == 0)
		{
			return false;
		}
		if (!IsRangeMode())
		{
			if (direction < 0)
			{
				DecrementStart();
			}
			else
			{
				IncrementStart();
			}
		}
		else if (key == MiteZa.fservices.KeyService.FKey.PageDown || key == MiteZa.fservices.KeyService.FKey.PageUp || key == MiteZa.fservices.KeyService.FKey.Down || key == MiteZa.fservices.KeyService.FKey.Up)
		{
			if (direction < 0)
			{
				DecrementEnd();
			}
			else
			{
				IncrementEnd();
			}
		}
		else if (direction < 0)
		{
			DecrementStart();
		}
		else
		{
			IncrementStart();
		}
		return true;
	}

	public override void SetPointer(int x, int y)
	{
		// Records the press position in PointerX/PointerY and sets IsFocused; UpdateHover and
		// HandleClick both rely on these values.
		if (HitTest(x, y))
		{
			DrawHub.WriteDebug(StringTable.GetString(-1394776255) + y.ToString());
			PointerX = x;
			PointerY = y;
			OnSelectionChanged(EventArgs.Empty);
			IsFocused = true;
			if (IsOverThumb(x, y, false))
			{
				_dragStartIndex = GetStartIndex();
				// The thumb's Y position at the press is stored in OriginX.
				OriginX = GetThumbPosition(GetStartIndex()).Y;
				_isDraggingStart = true;
				RenderThumb(false, true);
			}
			// When the two thumbs overlap in range mode, both drag flags are set and
			// _dragStartIndex keeps the end index, because this check runs second.
			if (IsRangeMode() && IsOverThumb(x, y, true))
			{
				_dragStartIndex = GetEndIndex();
				OriginX = GetThumbPosition(GetEndIndex()).Y;
				_isDraggingEnd = true;
				RenderThumb(true, true);
			}
		}
	}

	/// <summary>
	/// When the count changes, both indices are re-clamped silently. The end is re-clamped first,
	/// so the start's gap check uses the already adjusted end. Labels are always rebuilt and
	/// range-changed is always raised, even when the count is unchanged.
	/// </summary>
	public void SetPage(int count)
	{
		if (count != GetPageCount())
		{
			SetPageCount(count);
			SetEndValue(GetEndIndex(), false);
			SetStartValue(GetStartIndex(), false);
		}
		RefreshHandleImages();
		if (Workspace.GetActive() is AdaptiveLayerSlicer)
		{
			RefreshTrackImage();
		}
		OnRangeChanged(EventArgs.Empty);
	}

	/// <summary>
	/// Clamping order: a negative value becomes unset; then, in range mode with both thumbs set,
	/// the value is pulled back to keep the minimum gap below the end. Example: end 100, gap 36,
	/// value 80 becomes 64. Last comes the upper clamp to the last page. With notify false only the
	/// field changes.
	/// </summary>
	public void SetStartValue(int value, bool notify)
	{
		if (value < 0)
		{
			value = int.MinValue;
		}
		if (IsRangeMode() && GetEndIndex() != int.MaxValue && value != int.MinValue)
		{
			int gap = GetMinimumGap();
			if (GetEndIndex() - value < gap)
			{
				value = GetEndIndex() - gap;
				if (value < 0)
				{
					value = int.MinValue;
				}
			}
		}
		if (value > GetPageCount() - 1)
		{
			value = GetPageCount() - 1;
		}
		SetStartIndex(value);
		if (notify)
		{
			RefreshHandleImages();
			OnRangeChanged(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Mirror of SetStartValue. Values past the last page become int.MaxValue, the gap pushes the
	/// end up from the start, and negatives floor at 0. Example: start 50, gap 36, value 60 becomes
	/// 86; if 86 were past the last page, it would become int.MaxValue instead.
	/// </summary>
	public void SetEndValue(int value, bool notify)
	{
		if (value > GetPageCount() - 1)
		{
			value = int.MaxValue;
		}
		if (IsRangeMode() && GetStartIndex() != int.MinValue && value != int.MaxValue)
		{
			int gap = GetMinimumGap();
			if (value - GetStartIndex() < gap)
			{
				value = GetStartIndex() + gap;
				if (value > GetPageCount() - 1)
				{
					value = int.MaxValue;
				}
			}
		}
		if (value < 0)
		{
			value = 0;
		}
		SetEndIndex(value);
		if (notify)
		{
			RefreshHandleImages();
			OnRangeChanged(EventArgs.Empty);
		}
	}

	private bool IsValidIndex(int index)
	{
		if (index < 0)
		{
			return false;
		}
		return index < GetPageCount();
	}

	/// <summary>
	/// Smallest index distance that keeps two thumbs from overlapping in pixels. Example: (int)(16
	/// / 0.4525) + 1 = 35 + 1 = 36.
	/// </summary>
	private int GetMinimumGap()
	{
		return (int)(Width / GetStepSize()) + 1;
	}

	/// <summary>
	/// From the unset slot, the first step lands on index 0 instead of MinValue + 1.
	/// </summary>
	private void IncrementStart()
	{
		if (GetStartIndex() == int.MinValue)
		{
			SetStartValue(0, true);
			return;
		}
		SetStartValue(GetStartIndex() + 1, true);
	}

	private void DecrementStart()
	{
		// Stepping down from index 0 returns the start thumb to the unset slot.
		if (GetStartIndex() <= 0)
		{
			SetStartValue(int.MinValue, true);
			return;
		}
		SetStartValue(GetStartIndex() - 1, true);
	}

	private void DecrementEnd()
	{
		// From the bottom unset slot, the first step down lands on the last page.
		if (GetEndIndex() == int.MaxValue)
		{
			SetEndValue(GetPageCount() - 1, true);
			return;
		}
		SetEndValue(GetEndIndex() - 1, true);
	}

	private void IncrementEnd()
	{
		// Stepping up from the last page moves the end thumb into the bottom unset slot.
		if (GetEndIndex() >= GetPageCount() - 1)
		{
			SetEndValue(int.MaxValue, true);
			return;
		}
		SetEndValue(GetEndIndex() + 1, true);
	}

	public override bool UpdateHover(int x, int y)
	{
		bool changed = false;
		bool hovered = HitTest(x, y);
		// Work runs only when the hover state flips: the host input mode switches between Overlay
		// and Scene, and both thumbs are redrawn, highlighted if the pointer is over them.
		if (hovered != IsHovered)
		{
			changed = true;
			if (hovered)
			{
				Host.SetInputMode(InputMode.Overlay);
			}
			else
			{
				Host.SetInputMode(InputMode.Scene);
			}
			RenderThumb(true, IsOverThumb(x, y, true));
			RenderThumb(false, IsOverThumb(x, y, false));
		}
		IsHovered = hovered;
		if (IsFocused)
		{
			// While a press is focused and a thumb is dragged, the pixel offset from the press
			// point becomes whole steps, truncated toward zero.
			if (_isDraggingStart || _isDraggingEnd && IsRangeMode())
			{
				float thumbSize = Width;
				float delta = y - PointerY;
				int index = 0;
				if (_isDraggingStart)
				{
					if (_dragStartIndex == int.MinValue)
					{
						// A start thumb dragged out of the top slot must first travel one thumb
						// size. Example: 30 pixels down gives (30 - 16) / 0.4525 ≈ 30.9, which
						// becomes index 30.
						delta -= thumbSize;
						if (delta < 0f)
						{
							SetStartValue(int.MinValue, true);
						}
						else
						{
							SetStartValue((int)(delta / GetStepSize()), true);
						}
					}
					else
					{
						index = _dragStartIndex + (int)(delta / GetStepSize());
						if (index < 0)
						{
							SetStartValue(int.MinValue, true);
						}
						else
						{
							SetStartValue(index, true);
						}
					}
				}
				if (_isDraggingEnd)
				{
					if (_dragStartIndex == int.MaxValue)
					{
						// Upward drags from the bottom slot give a negative delta, so adding the
						// thumb size leaves the end thumb unset until it moves 16 pixels. Example:
						// 30 pixels up gives -14 / 0.4525 ≈ -30.9, truncated to -30, so the end
						// becomes index 969 of 1000.
						delta += thumbSize;
						if (delta > 0f)
						{
							SetEndValue(int.MaxValue, true);
						}
						else
						{
							SetEndValue(GetPageCount() - 1 + (int)(delta / GetStepSize()), true);
						}
					}
					else
					{
						index = _dragStartIndex + (int)(delta / GetStepSize());
						if (index > GetPageCount() - 1)
						{
							SetEndValue(int.MaxValue, true);
						}
						else
						{
							SetEndValue(index, true);
						}
					}
				}
				// Reports a change on every focused drag move, even if the index stayed the same.
				changed = true;
			}
		}
		return changed;
	}

	public override bool HandleClick(int x, int y)
	{
		bool handled = false;
		if (!_isDraggingStart && !_isDraggingEnd && IsFocused)
		{
			// A click between the two rest-slot lines jumps the start thumb to that page. Example:
			// y = Top + 16 + 45.25 with step 0.4525 gives index 100.
			if (y > Top + Width && y < Top + Height - Width)
			{
				int index = (int)((y - Top - Width) / GetStepSize());
				SetStartValue(index, true);
				handled = true;
			}
			else if (HitTest(x, y) && HitTest(PointerX, PointerY) && Workspace.GetActive().GetIsActive() && !Workspace.GetActive().GetIsLooping())
			{
				_tapped?.Invoke(this, new EventArgs());
				handled = true;
			}
		}
		else
		{
			if (_isDraggingStart)
			{
				_isDraggingStart = false;
				RenderThumb(false, IsOverThumb(x, y, false));
				handled = true;
			}
			if (_isDraggingEnd)
			{
				_isDraggingEnd = false;
				RenderThumb(true, IsOverThumb(x, y, true));
				handled = true;
			}
		}
		// Every release clears focus, so the next drag needs a new SetPointer.
		IsFocused = false;
		return handled;
	}

	public bool IsDragging()
	{
		return _isDraggingStart || _isDraggingEnd;
	}

	public int GetRangeEndValue()
	{
		return GetEndIndex();
	}

	public int GetRangeStartValue()
	{
		return GetStartIndex();
	}

	public override void Draw()
	{
		float thumbSize = Width;
		float trackWidth = 4f;
		// The visible track is a 4-pixel column centered in the 16-pixel bar, running from the
		// middle of the top slot to the middle of the bottom slot.
		float trackX = Left + Width / 2f - trackWidth / 2f;
		float trackY = Top + thumbSize / 2f;
		float trackW = trackWidth;
		float trackH = Height - thumbSize;
		if (!Workspace.GetActive().GetIsLooping())
		{
			if (Workspace.GetActive().GetIsActive())
			{
				// The mode-switch panel uses the highlighted texture while the workspace is
				// active.
				DrawPanel(Left, Top + Height, 16f, 16f, Depth - 0.8f, SKColors.White, _modeSwitchBitmapHighlighted);
			}
			else
			{
				DrawPanel(Left, Top + Height, 16f, 16f, Depth - 0.8f, SKColors.White, _modeSwitchBitmap);
			}
		}
		SKColor trackColor = SKColors.DarkGray;
		if (IsSelectionActive())
		{
			trackColor = DrawingHelpers.OffsetColor(TextColor, 35);
		}
		// On hover, the same column is drawn 1 pixel larger at a lower depth, which shows as an
		// outline behind it.
		if (IsHovered)
		{
			DrawPanel(trackX - 0.5f, trackY - 0.5f, trackW + 1f, trackH + 1f, Depth - 0.9f, trackColor, _sliderColumnBitmap);
		}
		DrawPanel(trackX, trackY, trackW, trackH, Depth - 0.8f, trackColor, _sliderColumnBitmap);
		// These two lines mark the lower edge of the top rest slot and the upper edge of the
		// bottom rest slot.
		DrawLine(Left, Top + Width, Left + Width, Top + Width, Depth, SKColors.Gray, 1f);
		DrawLine(Left, Top + Height - Width, Left + Width, Top + Height - Width, Depth, SKColors.Gray, 1f);
		Vector2 start = GetThumbPosition(GetStartIndex());
		DrawPanel(start.X, start.Y, Width, Width, Depth + 0.9f, TextColor, _startThumb);
		if (_isDraggingStart || IsSelectionActive())
		{
			if (GetStartIndex() != int.MinValue)
			{
				// Labels are placed to the left of the thumb with half a thumb of spacing and are
				// vertically centered on it.
				float labelY = start.Y + Width / 2f - _labelHeight / 2;
				DrawPanel(start.X - _labelWidth - Width / 2f, labelY, _labelWidth, _labelHeight, Depth + 0.9f, TextColor, _startLabel);
			}
		}
		if (IsRangeMode() || _isDraggingEnd)
		{
			Vector2 end = GetThumbPosition(GetEndIndex());
			DrawPanel(end.X, end.Y, Width, thumbSize, Depth + 0.9f, TextColor, _endThumb);
			if (_isDraggingEnd || IsSelectionActive())
			{
				if (GetEndIndex() != int.MaxValue)
				{
					float labelY = end.Y + Width / 2f - _labelHeight / 2;
					DrawPanel(end.X - _labelWidth - Width / 2f, labelY, _labelWidth, _labelHeight, Depth + 0.9f, TextColor, _endLabel);
				}
			}
		}
	}

	/// <summary>
	/// The color is chosen in priority order: dragging orange overrides the hover highlight, which
	/// overrides TextColor. Highlighted thumbs get a radius 0.5 pixels larger. The previous texture
	/// is disposed before it is replaced.
	/// </summary>
	public void RenderThumb(bool isEnd, bool highlighted)
	{
		int size = (int)Width;
		SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(size, size);
		using (SKCanvas canvas = new SKCanvas(bitmap))
		{
			SKColor color = TextColor;
			if (highlighted)
			{
				color = DrawingHelpers.OffsetColor(color, 20);
			}
			if (_isDraggingStart && !isEnd)
			{
				color = SKColors.DarkOrange;
			}
			if (_isDraggingEnd && isEnd)
			{
				color = SKColors.DarkOrange;
			}
			using (SKPaint paint = new SKPaint())
			{
				paint.Style = SKPaintStyle.Fill;
				paint.IsAntialias = true;
				paint.FilterQuality = SKFilterQuality.High;
				paint.Color = color;
				if (highlighted)
				{
					canvas.DrawCircle(size / 2, size / 2, (size - 2f) / 2f, paint);
				}
				else
				{
					canvas.DrawCircle(size / 2, size / 2, (size - 3f) / 2f, paint);
				}
			}
		}
		BitmapTexture texture = new BitmapTexture(bitmap);
		if (isEnd)
		{
			if (_endThumb != null)
			{
				_endThumb.Dispose();
			}
			_endThumb = texture;
			return;
		}
		if (_startThumb != null)
		{
			_startThumb.Dispose();
		}
		_startThumb = texture;
	}

	/// <summary>
	/// Returns a new bitmap with three centered rows: the page number (offset by 1 when
	/// isOneBased), then the height and index of the layer at that page. The height and index rows
	/// stay empty when the thumb is unset, out of range or has no layer. Example: label height 48
	/// gives a row height of (48 - 4) / 3 ≈ 14.67.
	/// </summary>
	public SKBitmap RenderLabel(bool isEnd)
	{
		SKBitmap bitmap = DrawingHelpers.CreateBlankBitmap(_labelWidth, _labelHeight);
		using (SKCanvas canvas = new SKCanvas(bitmap))
		{
			using (SKPaint background = new SKPaint())
			{
				background.Color = TextColor;
				background.Style = SKPaintStyle.Fill;
				background.IsAntialias = true;
				canvas.DrawRoundRect(1f, 1f, bitmap.Width - 2, bitmap.Height - 2, bitmap.Height / 4, bitmap.Height / 4, background);
			}
			float lineHeight = (bitmap.Height - 4) / 3f;
			SKColor textColor = RenderDefaults.PickContrastColor();
			using (SKPaint paint = new SKPaint(RenderDefaults.GetLabelFont()))
			{
				paint.Color = textColor;
				paint.TextAlign = SKTextAlign.Center;
				SKRect bounds = default(SKRect);
				// The measured text bounds supply MidY, which shifts each baseline so the text
				// sits centered in its row.
				paint.MeasureText(StringTable.GetString(-1394776257), ref bounds);
				float centerX = _labelWidth / 2;
				string indexText = StringTable.GetString(-1394866724);
				// The one-based offset applies only to the displayed page number; the stored index
				// stays zero-based.
				int offset = isOneBased ? 1 : 0;
				if (isEnd && GetEndIndex() != int.MaxValue)
				{
					indexText = (offset + GetEndIndex()).ToString();
				}
				else if (!isEnd && GetStartIndex() != int.MinValue)
				{
					indexText = (offset + GetStartIndex()).ToString();
				}
				string heightText = string.Empty;
				string valueText = string.Empty;
				if (!isEnd && GetStartIndex() != int.MinValue && IsValidIndex(GetStartIndex()))
				{
					LayerSlice layer = Workspace.GetActive().GetItemAt(GetStartIndex());
					if (layer != null)
					{
						heightText = layer.Height.ToString(StringTable.GetString(-1394825651)) + StringTable.GetString(-1394791376);
						valueText = layer.Index.ToString() + StringTable.GetString(-1394776287);
					}
				}
				if (isEnd && GetEndIndex() != int.MaxValue && IsValidIndex(GetEndIndex()))
				{
					LayerSlice layer = Workspace.GetActive().GetItemAt(GetEndIndex());
					if (layer != null)
					{
						heightText = layer.Height.ToString(StringTable.GetString(-1394825651)) + StringTable.GetString(-1394791376);
						valueText = layer.Index.ToString() + StringTable.GetString(-1394776287);
					}
				}
				canvas.DrawText(indexText, centerX, 2f + lineHeight / 2f - bounds.MidY, paint);
				canvas.DrawText(heightText, centerX, 2f + lineHeight + lineHeight / 2f - bounds.MidY, paint);
				canvas.DrawText(valueText, centerX, 2f + 2f * lineHeight + lineHeight / 2f - bounds.MidY, paint);
			}
		}
		return bitmap;
	}

	/// <summary>
	/// Does nothing without an active workspace. The preview is at least 100 pixels tall, and an
	/// existing texture is re-uploaded rather than recreated.
	/// </summary>
	public void RefreshTrackImage()
	{
		float trackWidth = 4f;
		if (Workspace.GetActive() == null)
		{
			return;
		}
		float thumbSize = Width;
		float length = Math.Max(100f, Height - thumbSize);
		SKBitmap bitmap = Workspace.GetActive().RenderPreview((int)trackWidth, (int)length, SKColors.LightGray);
		if (_sliderColumnBitmap != null)
		{
			_sliderColumnBitmap.Upload(bitmap);
			return;
		}
		_sliderColumnBitmap = new BitmapTexture(bitmap);
	}

	/// <summary>
	/// Fills the highlighted and normal mode-switch textures from two cached bitmaps, re-uploading
	/// when the textures already exist.
	/// </summary>
	public void RefreshPinImages()
	{
		if (_modeSwitchBitmapHighlighted != null)
		{
			_modeSwitchBitmapHighlighted.Upload(BitmapCache.GetCachedBitmap129());
		}
		else
		{
			_modeSwitchBitmapHighlighted = new BitmapTexture(BitmapCache.GetCachedBitmap129());
		}
		if (_modeSwitchBitmap != null)
		{
			_modeSwitchBitmap.Upload(BitmapCache.GetCachedBitmap130());
			return;
		}
		_modeSwitchBitmap = new BitmapTexture(BitmapCache.GetCachedBitmap130());
	}

	/// <summary>
	/// Labels bake in the index and layer text, so they must be rebuilt after any index change; the
	/// notify path of SetStartValue/SetEndValue does this.
	/// </summary>
	public void RefreshHandleImages()
	{
		if (_startLabel != null)
		{
			_startLabel.Upload(RenderLabel(false));
		}
		else
		{
			_startLabel = new BitmapTexture(RenderLabel(false));
		}
		if (_endLabel != null)
		{
			_endLabel.Upload(RenderLabel(true));
			return;
		}
		_endLabel = new BitmapTexture(RenderLabel(true));
	}

	/// <summary>
	/// Disposes the thumb and label textures, then passes OnLayersChanged to the message bus's
	/// ForEachBatch for LayersChangedMessage.
	/// </summary>
	public override void ReleaseResources()
	{
		if (_startThumb != null)
		{
			_startThumb.Dispose();
		}
		if (_endThumb != null)
		{
			_endThumb.Dispose();
		}
		if (_startLabel != null)
		{
			_startLabel.Dispose();
		}
		if (_endLabel != null)
		{
			_endLabel.Dispose();
		}
		MessageBus.GetInstance().ForEachBatch<LayersChangedMessage>(new Action<LayersChangedMessage>(OnLayersChanged));
	}
}
