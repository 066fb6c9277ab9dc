/*
 * Drives MapSourceForm by its buttons against a mapsource.xml written with two rows. After each
 * sequence it presses Colse and reads the saved file back as one text line per row. The cases
 * cover edit with OK and with Cancel, clearing an edge, delete with Cancel and OK, delete on an
 * empty table, a box that is not a number, and insert from degree, minute and second boxes. The
 * last case checks MapListForm handing back a row with its empty edges as 0.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using tools;
using Xunit;

public class MapSourceTests : IDisposable
{
    string dir = Work.Create();
    MapSourceForm form = new MapSourceForm();

    public MapSourceTests()
    {
        // Each row is title, file, top, left, right, bottom; First and Second below are these rows
        // as Saved renders them.
        Work.MapSources(dir, "First", "a.png", 10.1, -10, 30, 5.5, "Second", "b.map", 60, -120.5, -100, 35);
        form.WorkDir = dir;
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        Work.Remove(dir);
    }

    void Press(params string[] buttons)
    {
        foreach (string b in buttons)
            Work.Click(form, b);
    }

    // mapsource.xml as Colse wrote it, one line a row.
    string[] Saved()
    {
        Press("button_colse");
        DataSet ds = new DataSet();
        ds.ReadXml(Path.Combine(dir, "mapsource.xml"));
        DataTable t = ds.Tables["dtMapSource"];
        string[] rows = new string[t.Rows.Count];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = String.Join(" ", Array.ConvertAll(t.Rows[i].ItemArray, Convert.ToString));
        return rows;
    }

    const string First = "First a.png 10.1 -10 30 5.5";
    const string Second = "Second b.map 60 -120.5 -100 35";

    [Fact]
    public void OpeningAndClosingKeepsEveryRow()
    {
        Assert.Equal(new[] { First, Second }, Saved());
    }

    [Fact]
    public void EditThenOkKeepsTheStoredBounds()
    {
        // Moves between the rows and edits each one without touching a box; OK must store the same
        // values, including fractional ones such as 10.1 and -120.5.
        Press("button_next", "button_edit", "button_ok", "button_pre", "button_edit", "button_ok");
        Assert.Equal(new[] { First, Second }, Saved());
    }

    [Fact]
    public void EditClearsAnEdgeWhoseBoxesWereEmptied()
    {
        Press("button_edit");
        Work.Get<TextBox>(form, "textBox_top1").Text = "";
        Work.Get<TextBox>(form, "textBox_top2").Text = "";
        Work.Get<TextBox>(form, "textBox_top3").Text = "";
        Press("button_ok");
        // Clearing all three top boxes stores no top value at all, not 0.
        Assert.Equal(new[] { "First a.png  -10 30 5.5", Second }, Saved());
    }

    [Fact]
    public void DeleteCancelKeepsTheRowAndDeleteOkRemovesOnlyIt()
    {
        Press("button_delete", "button_cancel");
        Assert.Equal(2, Work.Get<DataTable>(form, "dtMapSource").Rows.Count);
        Press("button_delete", "button_ok");
        Assert.Equal(new[] { Second }, Saved());
    }

    [Fact]
    public void DeleteOkOnAnEmptyTableRemovesNothing()
    {
        // Only two rows exist, so the third delete and OK must act on an empty table without
        // failing.
        Press("button_delete", "button_ok", "button_delete", "button_ok", "button_delete", "button_ok");
        Assert.Empty(Work.Get<DataTable>(form, "dtMapSource").Rows);
    }

    [Fact]
    public void CancelAndABoxThatIsNotANumberLeaveTheRowAsItWas()
    {
        Press("button_edit");
        Work.Get<TextBox>(form, "textBox_top1").Text = "45";
        Press("button_cancel", "button_edit");
        Work.Get<TextBox>(form, "textBox_top2").Text = "six";
        // DismissMessages closes message boxes as they appear and counts them in Work.Dismissed.
        // The bad box must produce exactly one message and leave the edit open with OK still
        // visible.
        Timer dismiss = Work.DismissMessages();
        Press("button_ok");
        dismiss.Dispose();
        Assert.Equal(1, Work.Dismissed);
        Assert.True(Work.Get<Button>(form, "button_ok").Visible);
        Press("button_cancel");
        // The earlier Cancel threw away the 45, so both rows are unchanged.
        Assert.Equal(new[] { First, Second }, Saved());
    }

    [Fact]
    public void InsertTakesDegreesMinutesAndSeconds()
    {
        Press("button_insert");
        // Top is 45 30' 00", which gives 45.5. Left is 10 00' 36", which gives 10.01 and, with
        // radioButton6 checked, is stored as -10.01. Right is 20 15' 00", which gives 20.25, and
        // bottom is 40. Title and file are left empty.
        string[] boxes = { "top1", "45", "top2", "30", "top3", "0", "left1", "10", "left2", "0", "left3", "36",
                           "right1", "20", "right2", "15", "right3", "0", "bottom1", "40", "bottom2", "0", "bottom3", "0" };
        for (int i = 0; i < boxes.Length; i += 2)
            Work.Get<TextBox>(form, "textBox_" + boxes[i]).Text = boxes[i + 1];
        Work.Get<RadioButton>(form, "radioButton6").Checked = true;
        Press("button_ok");
        Assert.Equal(new[] { First, Second, "   45.5 -10.01 20.25 40" }, Saved());
    }

    [Fact]
    public void MapListFormHandsBackTheChosenRowWithEmptyBoundsAsZero()
    {
        // The null edges are written as empty, so top and right must come back as 0.
        Work.MapSources(dir, "Blank", "c.gif", null, 1, null, 2);
        MapListForm list = new MapListForm();
        list.WorkDir = dir;
        list.Show();
        // The Blank row is current after loading, so OK without a choice returns it.
        Work.Click(list, "button_ok");
        Assert.Equal(DialogResult.OK, list.DialogResult);
        Assert.Equal("c.gif", list.FileName);
        Assert.Equal(0, list.MapTop);
        Assert.Equal(1, list.MapLeft);
        Assert.Equal(0, list.MapRight);
        Assert.Equal(2, list.MapBottom);
        list.Dispose();
    }
}
