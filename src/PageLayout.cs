/*
 * Rectangle node for splitting a region around placed items: Split gives it two children covering
 * the space to the right of and below an item placed at its top-left corner, and Draw outlines the
 * rectangle in red.
 */
using SkiaSharp;

public sealed class PageLayout {
    public float Left;
    public float Top;
    public float Width;
    public float Height;
    private bool filled;
    private PageLayout firstChild;
    private PageLayout secondChild;

    public PageLayout(float left, float top, float width, float height) {
        Left = left;
        Top = top;
        Height = height;
        Width = width;
    }

    public bool IsFilled() {
        return filled;
    }

    public void SetFilled(bool value) {
        filled = value;
    }

    public PageLayout GetFirstChild() {
        return firstChild;
    }

    public void SetFirstChild(PageLayout child) {
        firstChild = child;
    }

    public PageLayout GetSecondChild() {
        return secondChild;
    }

    public void SetSecondChild(PageLayout child) {
        secondChild = child;
    }

    public void Split(ProjectItem item) {
        // Example: splitting a 100x80 node by an item of thickness 30 and length 20 yields a 70x20
        // child at (Left+30, Top) and a 100x60 child at (Left, Top+20).
        SetFirstChild(new PageLayout(Left + item.GetThickness(), Top, Width - item.GetThickness(), item.GetLength()));
        SetSecondChild(new PageLayout(Left, Top + item.GetLength(), Width, Height - item.GetLength()));
    }

    public void Draw() {
        LineBatch.DrawRectangle(new Vector2(Width, Height), new Vector33(Left + Width / 2f, Top + Height / 2f, 0.5f), DrawingHelpers.ToNormalizedVector4(SKColors.Red), 1f);
    }
}
