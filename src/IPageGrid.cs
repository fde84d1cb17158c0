/*
 * Grid form with column and row counts and with values held as text in DecimalValues and
 * ByteValues. It raises click events for load, save and other actions.
 */
using System;

public interface IPageGrid : IInteractive, IFormHost {
    int ColumnCount { get; set; }

    int RowCount { get; set; }

    string DecimalValues { get; set; }

    string ByteValues { get; set; }

    event EventHandler BytesLoadClicked;

    event EventHandler ValuesLeftClicked;

    event EventHandler BytesSecondClicked;

    event EventHandler ValuesSecondClicked;

    event EventHandler BytesSaveClicked;

    event EventHandler ValuesRightClicked;

    event EventHandler ExtraClicked;

    event EventHandler ThirdActionClicked;

    event EventHandler Tab1ActionClicked;
}
