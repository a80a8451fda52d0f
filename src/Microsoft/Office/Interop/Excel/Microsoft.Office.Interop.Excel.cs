#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The scope GUID and the full type name given here identify this enum for type equivalence
    /// with Excel's own enum.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSaveAsAccessMode")]
    public enum XlSaveAsAccessMode
    {
        /// <summary>
        /// Members are listed out of numeric order. Only the explicit values matter, since those
        /// numbers are what Excel receives.
        /// </summary>
        xlExclusive = 3,
        /// <summary>
        /// SaveAs falls back to this value when the AccessMode argument is left out.
        /// </summary>
        xlNoChange = 1,
        xlShared = 2,
    }
    
    /// <summary>
    /// Because Range is IEnumerable, foreach can walk a range; the runtime routes that through the
    /// COM object's own enumerator.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("00020846-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface Range : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId 0 is the default member, so cells[row, column] dispatches to it, and IndexerName
        /// exposes it as _Default. Both indexes travel as VARIANTs. Excel counts rows and columns
        /// from 1, so cells[1, 1] is the top-left cell.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        [global::System.Runtime.CompilerServices.IndexerName("_Default")]
        object this[
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object RowIndex, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object ColumnIndex] {
            // The result comes back as a VARIANT boxed into object, so callers must cast it to the
            // type they expect.
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            // Assigning through the indexer passes the value as a VARIANT to the same DispId,
            // which writes a number or string into the addressed cell.
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            set;
        }
    }
    
    /// <summary>
    /// Only a few members are declared, so calls go through IDispatch by DispId, as for Range.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208DA-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _Workbook
    {
        /// <summary>
        /// Returned as a raw IDispatch object, typed dynamic as the interop types present it.
        /// Callers cast it to the worksheet interface they need.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(307)]
        dynamic ActiveSheet {
            // The IDispatch pointer is returned as is. Because it is typed dynamic, any member
            // called on it is bound at run time and not checked at build time.
            [global::System.Runtime.InteropServices.DispIdAttribute(307)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// LCIDConversion(12) sends the caller's locale as a thirteenth argument, after the twelve
        /// declared ones. Every parameter is Optional. Object parameters that are left out are
        /// passed as Type.Missing, so Excel applies its own default. AccessMode is typed as the
        /// enum and takes xlNoChange when left out.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1925)]
        [global::System.Runtime.InteropServices.LCIDConversionAttribute(12)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SaveAs(
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Filename, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object FileFormat, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Password, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object WriteResPassword, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object ReadOnlyRecommended, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object CreateBackup, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)]
                    XlSaveAsAccessMode AccessMode, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object ConflictResolution, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object AddToMru, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object TextCodepage, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object TextVisualLayout, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Local);
        
        /// <summary>
        /// SaveChanges false closes the workbook without saving it and without asking.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(277)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Close(
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object SaveChanges, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Filename, 
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object RouteWorkbook);
    }
    
    /// <summary>
    /// Workbook adds no members and shares _Workbook's GUID. It is the type Workbooks.Add returns,
    /// and every call made on it resolves to _Workbook's DispIds.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook : _Workbook
    {
    }
    
    /// <summary>
    /// A dispatch-only collection of open workbooks. Being IEnumerable, it can be walked with
    /// foreach through the COM enumerator.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208DB-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    [global::System.Reflection.DefaultMemberAttribute("_Default")]
    public interface Workbooks : global::System.Collections.IEnumerable
    {
        /// <summary>
        /// LCIDConversion(1) places the locale right after Template, the only declared parameter.
        /// Each call adds one more open workbook to Excel, and it stays open until its Close is
        /// called.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(181)]
        [global::System.Runtime.InteropServices.LCIDConversionAttribute(1)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        Microsoft.Office.Interop.Excel.Workbook Add(
                    [global::System.Runtime.InteropServices.Optional()]
                    [global::System.Runtime.InteropServices.In()]
                    [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
                    object Template);
    }
    
    /// <summary>
    /// A dispatch-only view of Excel's application object. The CoClass is attached to Application,
    /// which derives from this, so only Application can be created with new.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208D5-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    [global::System.Reflection.DefaultMemberAttribute("_Default")]
    public interface _Application
    {
        /// <summary>
        /// Each read of Workbooks makes a dispatch call to Excel for the collection.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(572)]
        Microsoft.Office.Interop.Excel.Workbooks Workbooks {
            // The value is marshaled as an interface pointer, so it arrives already typed as
            // Workbooks. Unlike ActiveSheet, it needs no cast.
            [global::System.Runtime.InteropServices.DispIdAttribute(572)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Quit asks the Excel instance reached through this object to exit. Without it, that Excel
        /// instance can keep running after the program stops.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(302)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Quit();
        
        /// <summary>
        /// The application's default member, read as a string at DispId 0. DefaultMember marks it
        /// as the member used when a late-bound call names none.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(0)]
        string _Default {
            [global::System.Runtime.InteropServices.DispIdAttribute(0)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
    }
    
    /// <summary>
    /// new Application() creates the CoClass, which starts Excel, and casts it to this interface.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208D5-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.CoClassAttribute(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }
    
    /// <summary>
    /// Excel's application class ID; creating it asks COM to start Excel.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.GuidAttribute("00024500-0000-0000-C000-000000000046")]
    public class ApplicationClass
    {
    }
    
    /// <summary>
    /// The cast target for ActiveSheet. Only worksheets support this interface, so casting another
    /// kind of sheet, such as a chart sheet, fails.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.TypeIdentifierAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000208D8-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(((short)(2)))]
    public interface _Worksheet
    {
        /// <summary>
        /// The getter and setter share DispId 110, so both read and write the same property through
        /// IDispatch.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(110)]
        string Name {
            [global::System.Runtime.InteropServices.DispIdAttribute(110)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
            // Setting Name renames the sheet's tab in Excel.
            [global::System.Runtime.InteropServices.DispIdAttribute(110)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            set;
        }
        
        /// <summary>
        /// Cells covers the whole sheet as one Range, so single cells are picked through its
        /// indexer as cells[row, column].
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(238)]
        Microsoft.Office.Interop.Excel.Range Cells {
            // Because it is marshaled as an interface, the value arrives already typed as Range
            // and needs no cast.
            [global::System.Runtime.InteropServices.DispIdAttribute(238)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            get;
        }
    }
}
#pragma warning restore 1591
