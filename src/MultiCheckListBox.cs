/*
 * Owner-drawn list box where each row shows its text plus a fixed number of check columns drawn
 * from an image list at the right edge. Each row is a CheckItem holding one CheckState per column,
 * and ObjectCollection wraps the base Items so that indexed reads return CheckItem or null. Mouse
 * clicks and the Space key toggle one cell and raise OnChange. Mouse movement tracks a hovered
 * cell, and Left/Right keys move a selected column. Every change invalidates only the affected
 * check rectangles before repainting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace CommonUtils
{
  public class MultiCheckListBox : System.Windows.Forms.ListBox
  {
    private System.Windows.Forms.ImageList imageListChecks;
    private System.ComponentModel.IContainer components;
    public delegate void OnChangeDelegate();

    /// <summary>
    /// Raised with no arguments after each toggle from a click or the Space key, once per toggled
    /// cell.
    /// </summary>
    public event OnChangeDelegate OnChange;
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultiCheckListBox));
      this.imageListChecks = new System.Windows.Forms.ImageList(this.components);
      // 
      // imageListChecks
      // 
      this.imageListChecks.ImageSize = new System.Drawing.Size(16, 16);
      this.imageListChecks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListChecks.ImageStream")));
      this.imageListChecks.TransparentColor = System.Drawing.Color.Transparent;
    }

    /// <summary>
    /// The numeric values are used directly as indices into imageListChecks, so they must match the
    /// order of images in the stored image stream.
    /// </summary>
    private enum CheckImages{Checked=0, Unchecked=1, MiddleCheck=2, Disabled=3, HOverChecked=4, HOverUnchecked=5};
      
    public class CheckItem{
      private string _Text;
      /// <summary>
      /// Array length is set here; raising ColumnsCount later grows it through Resize.
      /// </summary>
      public CheckItem(string text, int columns){
        _Text=text;
        _Checks=new System.Windows.Forms.CheckState[columns];
      }
      private System.Windows.Forms.CheckState[] _Checks;
      /// <summary>
      /// Grows the checks to the given column count and never shrinks them.
      /// </summary>
      internal void Resize(int columns){
        if(_Checks.Length < columns)
          System.Array.Resize(ref _Checks, columns);
      }
      public override string ToString(){
        return Text;
      }
      public string Text{
        get{
          return _Text;
        }
        set{
          _Text=value;
        }
      }
      /// <summary>
      /// Indeterminate reads as true here, and the setter only writes Checked or Unchecked, so
      /// toggling an Indeterminate cell through this indexer leaves it Unchecked.
      /// </summary>
      public bool this[int column]{
        get{
          return (_Checks[column]==CheckState.Checked) || (_Checks[column]==CheckState.Indeterminate);
        }
        set{
          _Checks[column]=value ? CheckState.Checked : CheckState.Unchecked;
        }
      }
      /// <summary>
      /// The bool argument only selects this overload and is otherwise ignored; this exposes the
      /// raw three-state value.
      /// </summary>
      public CheckState this[bool triState, int column]{
        get{
          return _Checks[column];
        }
        set{
          _Checks[column]=value;
        }
      }
    }
    
    public class ObjectCollection{
      private ListBox _Box;
      public ObjectCollection(ListBox box){
        _Box=box;
      }
      public void Add(CheckItem item){
        _Box.Items.Add(item);
      }
      public void Remove(CheckItem item){
        _Box.Items.Remove(item);
      }
      public void Clear(){
        _Box.Items.Clear();
      }
      /// <summary>
      /// Out-of-range indices give null on read and are ignored on write, which lets DrawItem skip
      /// the -1 index it receives when the list is empty.
      /// </summary>
      public CheckItem this[int index]{
        get{
          if(index>=0 && index < _Box.Items.Count){
            return _Box.Items[index] as CheckItem;
          }else
            return null;
        }
        set{
          if(index>=0 && index < _Box.Items.Count){
            _Box.Items[index] = value;
          }
        }
      }
      public int Count{
        get{
          return _Box.Items.Count;
        }
      }
    }
    private ObjectCollection _Items;
    /// <summary>
    /// Hovered row and column, both -1 when no check cell is under the pointer.
    /// </summary>
    private int _HOverIndex;
    private int _HOverColumn;
    /// <summary>
    /// Column that Space toggles and that gets the focus rectangle; it wraps to 0 after the last
    /// column.
    /// </summary>
    private int _SelectedColumn;
    private int _SelectedItem;
    private int _ColumnsCount=2;
    private int _Size=16;
    private int _Spacing=35;

    public MultiCheckListBox()
    {
      InitializeComponent();
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      _Items=new ObjectCollection(this);
      // OwnerDrawFixed is required for DrawItem to fire; the row height of 17 leaves room for the
      // 16-pixel check images.
      this.DrawMode=DrawMode.OwnerDrawFixed;
      this.ItemHeight=17;
      this.DrawItem+=new DrawItemEventHandler(MultiCheckListBox_DrawItem);
      this.MouseDown+=new MouseEventHandler(MultiCheckListBox_MouseDown);
      this.MouseMove+=new MouseEventHandler(MultiCheckListBox_MouseMove);
      this.KeyDown+=new KeyEventHandler(MultiCheckListBox_KeyDown);
      _HOverIndex=-1;
      _HOverColumn=-1;
      _SelectedColumn=0;
      _SelectedItem=-1;
    }
    private void MultiCheckListBox_DrawItem(object sender, DrawItemEventArgs e)
    {
      CheckItem item=_Items[e.Index];
      if(item!=null) {
        this.DrawBackground(e);
        this.DrawText(item, e);
        this.DrawChecks(item, e);
      }
    }
    private void DrawBackground(DrawItemEventArgs e){
      using(SolidBrush brush=new SolidBrush(BackColor))
        e.Graphics.FillRectangle(brush, e.Bounds);
    }
    private void DrawText(CheckItem item, DrawItemEventArgs e){
      using(SolidBrush brush=new SolidBrush(ForeColor))
        e.Graphics.DrawString(item.Text, e.Font, brush, e.Bounds);
    }
    private void DrawChecks(CheckItem item, DrawItemEventArgs e){
      for(int i=0; i < _ColumnsCount; i++){
        Rectangle r=this.GetItemCheckRectangle(e.Index, i);
        e.Graphics.DrawImage(imageListChecks.Images[GetCheckItemImageIndex(e.Index, i, item)], r);
        // The focus rectangle is drawn only on the selected column of the focused row.
        if((e.State & DrawItemState.Focus) == DrawItemState.Focus && i==_SelectedColumn){
          ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(r.Left-1, r.Top, r.Width + 1, r.Height-1));
        }
      }
    }
    /// <summary>
    /// Columns are packed against the right edge of the row, each taking _Spacing+_Size pixels and
    /// starting a third of the spacing in. For example, with a 200-pixel row and 2 columns, column
    /// 0 has left = 200-2*51 = 98 and x = 98+11 = 109, and column 1 has x = 149+11 = 160.
    /// </summary>
    private Rectangle GetItemCheckRectangle(int index, int column){
      Rectangle rItem=this.GetItemRectangle(index);
      int dWidth=_Spacing+_Size;
      int left=rItem.Width-(_ColumnsCount-column)*dWidth;
      Rectangle rCheck=new Rectangle(left+_Spacing/3, rItem.Top, _Size, _Size);
      return rCheck;
    }
    /// <summary>
    /// Widens the region 5 pixels to the left so that the focus rectangle, drawn at Left-1, is
    /// included in the repaint.
    /// </summary>
    private Rectangle InflateRectangle(Rectangle rect){
      return new Rectangle(rect.Left-5, rect.Top, rect.Width+5, rect.Height);
    }
    /// <summary>
    /// A disabled control shows the Disabled image for every cell. Otherwise, the hovered cell uses
    /// the hover images, with Indeterminate sharing MiddleCheck.
    /// </summary>
    private int GetCheckItemImageIndex(int index, int column, CheckItem item){
      if(this.Enabled==false){
        return (int)CheckImages.Disabled;
      }else if(_HOverIndex==index && _HOverColumn==column){
        switch(item[true, column]){
        case CheckState.Checked:
          return (int)CheckImages.HOverChecked;
        case CheckState.Unchecked:
          return (int)CheckImages.HOverUnchecked;
        case CheckState.Indeterminate:
          return (int)CheckImages.MiddleCheck;
        }
      }
      switch(item[true, column]){
      case CheckState.Checked:
        return (int)CheckImages.Checked;
      case CheckState.Unchecked:
        return (int)CheckImages.Unchecked;
      case CheckState.Indeterminate:
        return (int)CheckImages.MiddleCheck;
      }
      return (int)CheckImages.Unchecked;
    }
    public ObjectCollection Items{
      get{ 
        return _Items;
      }
    }
    public void Add(string itemText){
      CheckItem item=new CheckItem(itemText, _ColumnsCount);
      this.Items.Add(item);
    }
    /// <summary>
    /// Raising the count grows every existing item's array. Lowering it keeps the extra states, and
    /// only the first _ColumnsCount columns are drawn and hit-tested.
    /// </summary>
    public int ColumnsCount{
      get{ 
        return _ColumnsCount;
      }
      set{ 
        _ColumnsCount=value;
        for(int i=0; i < _Items.Count; i++)
          if(_Items[i]!=null)
            _Items[i].Resize(value);
      }
    }

    private void MultiCheckListBox_MouseDown(object sender, MouseEventArgs e)
    {
      if(e.Button != System.Windows.Forms.MouseButtons.Left)
        return;
      Point p=new Point(e.X, e.Y);
      int index=this.IndexFromPoint(p);
      if(index >=0){
        CheckItem i=this.Items[index];
        // Repaints the previously selected column's cell so that its focus rectangle is cleared
        // before the selection may move.
        Rectangle r=GetItemCheckRectangle(index, _SelectedColumn);
        _SelectedItem=index;
        this.Invalidate(this.InflateRectangle(r));
        // The check rectangles in a row do not overlap, so at most one cell is toggled per click.
        for(int z=0; z < _ColumnsCount; z++){
          Rectangle rCheck=GetItemCheckRectangle(index, z);
          if(rCheck.Contains(p)){
            _SelectedColumn=z;
            i[z]=!i[z];
            this.Invalidate(this.InflateRectangle(rCheck));
            DoOnChange();
          }
        }
        this.Update();
      }
    }

    private void DoOnChange(){
      if(OnChange!=null)
        OnChange();
    }
    private void MultiCheckListBox_MouseMove(object sender, MouseEventArgs e)
    {
      Point p=new Point(e.X, e.Y);
      int index=this.IndexFromPoint(p);
      if(index >=0){
        for(int z=0; z < _ColumnsCount; z++){
          Rectangle rCheck=this.GetItemCheckRectangle(index, z);
          if(rCheck.Contains(p)){
            // Repaints only when the pointer moves to a different cell, so motion inside one cell
            // causes no redraw.
            if(_HOverIndex!=index || _HOverColumn!=z){
              this.UpdateOldHOverRect();
              _HOverIndex=index;
              _HOverColumn=z;
              this.Invalidate(this.InflateRectangle(rCheck));
              this.Update();
            }
            return;
          }
        }
      }
      // Reached whenever the pointer is not over any check cell, which clears the hover highlight.
      UpdateOldHOverRect();
    }

    private void MultiCheckListBox_KeyDown(object sender, KeyEventArgs e)
    {
      if(e.KeyCode==Keys.Left || e.KeyCode==Keys.Right){
        int col;
        // col keeps the old column for repainting while the selection advances. For example, with
        // 2 columns, 1 becomes 2 and then wraps to 0.
        col=_SelectedColumn++;
        if(_SelectedColumn==ColumnsCount)
          _SelectedColumn=0;
        UpdateItem(this.SelectedIndex, col);
        UpdateItem(this.SelectedIndex, _SelectedColumn);
        e.Handled=true;
      }else if(e.KeyCode==Keys.Space){
        if(SelectedIndex> -1 ){
          this.Items[SelectedIndex][_SelectedColumn]=!this.Items[SelectedIndex][_SelectedColumn];
          DoOnChange();
          UpdateItem(SelectedIndex, _SelectedColumn);
        }
      }
    }
    private void UpdateOldHOverRect(){
      // The hover state is reset only if there was a hovered row; with -1, nothing is invalidated.
      if(UpdateItem(this._HOverIndex, this._HOverColumn)){
        _HOverIndex=-1;
        _HOverColumn=-1;
        this.Update();
      }
    }
    /// <summary>
    /// Returns false for a negative row, such as no selection or no hover, so callers can skip the
    /// work.
    /// </summary>
    private bool UpdateItem(int item, int column){
      if(item > -1){
        Rectangle r=this.GetItemCheckRectangle(item, column);
        this.Invalidate(this.InflateRectangle(r));
        return true;
      }else
        return false;
    }
  }
}
