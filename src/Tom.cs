using System.Runtime.InteropServices;

namespace tom
{
    /// <summary>
    /// Text Object Model interfaces of the rich edit control, with only the members that Editor
    /// calls. Windows calls them by DISPID; Mono calls them through the vtable, from slot 7 on in
    /// declaration order, so the order of the members must stay as it is.
    /// </summary>
    [ComImport, Guid("8CC497C0-A1DF-11CE-8098-00AA0047BE5D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITextDocument
    {
        [DispId(9)]
        int Freeze();
        [DispId(10)]
        int Unfreeze();
        [DispId(15)]
        ITextRange Range(int cp1, int cp2);
    }

    [ComImport, Guid("8CC497C2-A1DF-11CE-8098-00AA0047BE5D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITextRange
    {
        [DispId(0x206)]
        ITextFont Font { get; }
        [DispId(0x214)]
        void SetRange(int cpActive, int cpOther);
    }

    [ComImport, Guid("8CC497C3-A1DF-11CE-8098-00AA0047BE5D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITextFont
    {
        [DispId(0x301)]
        int CanChange();
        [DispId(0x307)]
        int BackColor { set; }
        [DispId(0x310)]
        int ForeColor { set; }
    }
}
