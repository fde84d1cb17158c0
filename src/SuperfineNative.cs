using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// the interface of SuperfineSDK.dll.
/// </summary>
internal sealed class SuperfineNative
{
    /// <summary>
    /// Marshalled as an unmanaged function pointer. It is called with the progress value while
    /// GenerateLayerData runs.
    /// </summary>
    public delegate void ProgressCallback(float _fProgressValue);

    #region Declaration of Functions

    /// <summary>
    /// Set resin data.
    /// </summary>
    /// <param name="_pszJsonPath">Json file path of your resin parameters.</param>
    [DllImport("SuperfineSDK.dll", EntryPoint = "SetResinData", CharSet = CharSet.Ansi)]
    private static extern Int32 SetResinData(string _pszJsonPath, Int32 _bNTMode, double _fPreHeatTemp, Int32 _iStandardResinIndex);

    /// <param name="iKeyIndex">1-Default</param>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern int Open(int iKeyIndex);

    /// <summary>
    /// Set the directory of your temporary files,GenerateLayerData() use it to save bin files for each slice. 
    /// Please make sure that the program can read and write in this directory.
    /// </summary>
    /// <param name="_pszDir">The directory.</param>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll", CharSet = CharSet.Unicode)]
    private static extern int SetTempDirectory(string _pszDir);

    /// <summary>
    /// Unicode marshalling sends the file name as UTF-16. SetResinName, which has no CharSet, gets
    /// the default ANSI conversion instead.
    /// </summary>
    [DllImport("SuperfineSDK.dll", CharSet = CharSet.Unicode)]
    private static extern int SetFile(string pcFileName);

    /// <summary>
    /// Directly use stl data, exposure values and printing compensation.
    /// </summary>
    /// <param name="ch_STLData">stl data</param>
    /// <param name="ui_DataLen">stl data lenth</param>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern int SetSTLInfo_And_PrintCompensation(IntPtr ch_STLData, uint ui_DataLen, float _OperatingIntensity, float _OperatingIntensityPower, float _wallIntensity, float _wallIntensityPower, float _skinIntensity, float _skinIntensityPower, float _skinInclinationLimit, float _inclinationAngleLimit);

    /// <summary>
    /// No CharSet is given, so the name is marshalled as ANSI. Characters outside the current code
    /// page may not survive.
    /// </summary>
    [DllImport("SuperfineSDK.dll")]
    private static extern int SetResinName(string pszResinName);

    [DllImport("SuperfineSDK.dll")]
    private static extern int SetThreadNumber(int _iThreadNumber);

    /// <summary>
    /// Get available image index of for generating layer data.
    /// </summary>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern int GetAvailableImageIndex(int _iTempFileIndex);

    /// <summary>
    /// Generate one layer's data.
    /// </summary>
    /// <param name="imagePathID">The ID of the image file of this layer.</param>
    /// <param name="tempFileIndex">Temporary file index of this layer.</param>
    /// <param name="imageBits">The image bits of this layer.</param>
    /// <param name="imageProcess_Sfn">The delegate function to report the image generating progress.</param>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern int GenerateLayerData(int imagePathID, int tempFileIndex, IntPtr imageBits, int reverse, ProgressCallback imageProcess_Sfn);

    /// <summary>
    /// Wait until all threads finished.
    /// </summary>
    /// <param name="_iTempFileIndex">Temporary file index of this layer.</param>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern int WaitAllFinished(int _iTempFileIndex);

    /// <summary>
    /// Generate print file.
    /// </summary>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern int GeneratePrintFile();

    [DllImport("SuperfineSDK.dll")]
    private static extern void Close();

    [DllImport("SuperfineSDK.dll", CharSet = CharSet.Unicode)]
    private static extern int Load3wn(string _pszFilePath);

    [DllImport("SuperfineSDK.dll", CharSet = CharSet.Unicode)]
    private static extern int SaveTempFile(string _pszFilePath);

    [DllImport("SuperfineSDK.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    private static extern void GetResinData(IntPtr _pszResinJsonData, StringBuilder _pszResinForamtVersion, out double _fPreHeatTemp);

    /// <summary>
    /// 获取树脂打印材料类型
    /// </summary>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    private static extern IntPtr GetResinMaterial();

    /// <summary>
    /// 获取打印品类
    /// </summary>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    private static extern IntPtr GetQuality();

    /// <summary>
    /// 获取层高
    /// </summary>
    /// <returns></returns>
    [DllImport("SuperfineSDK.dll")]
    private static extern double GetLayerHeight();

    /// <summary>
    /// 获取曝光数据
    /// </summary>
    [DllImport("SuperfineSDK.dll")]
    private static extern void GetPrintData(ref Int16 _iLayerHeight, ref Int32 _iFirstTime, ref float _iOperatingIntensityPower);

    /// <summary>
    /// 获取彩色打印补偿值
    /// </summary>
    [DllImport("SuperfineSDK.dll")]
    private static extern void GetCompensation(ref float _fAngleX, ref float _fAngleY);


    /// <summary>
    /// close Load3wn function
    /// </summary>
    [DllImport("SuperfineSDK.dll")]
    private static extern void Close3wn();
    #endregion

    #region Call Of Functions

    /// <summary>
    /// Holds the most recent progress delegate in a static field so the garbage collector cannot
    /// reclaim it while native code may still call it. Each GenerateLayers call replaces it, so
    /// only the latest callback stays referenced.
    /// </summary>
    private static ProgressCallback? m_fCallback;

    /// <summary>
    /// Set resin data.
    /// </summary>
    /// <param name="_pszJsonPath">Json file path of your resin parameters.</param>
    public int SetResinRecord(string _pszJsonPath, int _bNTMode, double _fPreHeatTemp, int _iStandardResinIndex)
    {
        return FormatCode(SetResinData(_pszJsonPath, _bNTMode, _fPreHeatTemp, _iStandardResinIndex));
    }

    public int OpenDevice(int iKeyIndex)
    {
        return FormatCode(Open(iKeyIndex));
    }

    public int SetTempDirectoryPath(string _pszDir)
    {
        return FormatCode(SetTempDirectory(_pszDir));
    }

    public int SetInputFile(string pcFileName)
    {
        return FormatCode(SetFile(pcFileName));
    }

    /// <summary>
    /// ch_STLData must point to at least ui_DataLen bytes of STL data that stay valid until the
    /// call returns. The float values are passed through unchanged.
    /// </summary>
    public int SetStlInfoAndCompensation(IntPtr ch_STLData, uint ui_DataLen, float _OperatingIntensity, float _OperatingIntensityPower, float _wallIntensity, float _wallIntensityPower, float _skinIntensity, float _skinIntensityPower, float _skinInclinationLimit, float _inclinationAngleLimit)
    {
        return FormatCode(SetSTLInfo_And_PrintCompensation(ch_STLData, ui_DataLen, _OperatingIntensity, _OperatingIntensityPower, _wallIntensity, _wallIntensityPower, _skinIntensity, _skinIntensityPower, _skinInclinationLimit, _inclinationAngleLimit));
    }

    public int SetResinDisplayName(string pszResinName)
    {
        return FormatCode(SetResinName(pszResinName));
    }

    public int SetThreadCount(int _iThreadNumber)
    {
        return FormatCode(SetThreadNumber(_iThreadNumber));
    }

    /// <summary>
    /// A non-negative index is returned as is. A negative value is treated as a failure code and
    /// throws.
    /// </summary>
    public int GetAvailableImage(int _iTempFileIndex)
    {
        int index = GetAvailableImageIndex(_iTempFileIndex);
        return index >= 0 ? index : FormatCode(index);
    }

    /// <summary>
    /// imageBits must point to image memory that stays valid for the native call.
    /// </summary>
    public int GenerateLayers(int imagePathID, int tempFileIndex, IntPtr imageBits, int reverse, ProgressCallback imageProcess_Sfn)
    {
        // The delegate is stored before the native call so it is already referenced while the
        // library may report progress.
        m_fCallback = imageProcess_Sfn;
        return FormatCode(GenerateLayerData(imagePathID, tempFileIndex, imageBits, reverse, m_fCallback));
    }

    public int WaitForCompletion(int _iTempFileIndex)
    {
        return FormatCode(WaitAllFinished(_iTempFileIndex));
    }

    public int GeneratePrintJob()
    {
        return FormatCode(GeneratePrintFile());
    }

    /// <summary>
    /// Close returns nothing, so no result code is checked here and no exception is raised.
    /// </summary>
    public void CloseSession()
    {
        Close();
    }

    /// <summary>
    /// A non-zero result from Load3wn throws, with the same mapping as the other calls.
    /// </summary>
    public int LoadProject(string _pszFilePath)
    {
        return FormatCode2(Load3wn(_pszFilePath));
    }

    public int SaveTemporaryFile(string _pszFilePath)
    {
        return FormatCode2(SaveTempFile(_pszFilePath));
    }

    public void ReadResinInfo(ref String _pszResinJsonData, ref String _pszResinForamtVersion, out double _fPreHeatTemp)
    {
        // PtrToStringAnsi copies the native text into a managed string and gives null when the
        // pointer is zero. Callers should be ready for null in both string outputs.
        _pszResinJsonData = Marshal.PtrToStringAnsi(GetResinMaterial());
        _pszResinForamtVersion = Marshal.PtrToStringAnsi(GetQuality());
        _fPreHeatTemp = GetLayerHeight();
    }

    /// <summary>
    /// The values are passed by reference, so the native call can overwrite whatever the caller
    /// placed in them.
    /// </summary>
    public void ReadPrintData(ref Int16 _iLayerHeight, ref Int32 _iFirstTime, ref float _iOperatingIntensityPower)
    {
        GetPrintData(ref _iLayerHeight, ref _iFirstTime, ref _iOperatingIntensityPower);
    }

    /// <summary>
    /// Both angles are passed by reference and filled in by the library. Their starting values come
    /// from the caller.
    /// </summary>
    public void ReadCompensation(ref float _fAngleX, ref float _fAngleY)
    {
        GetCompensation(ref _fAngleX, ref _fAngleY);
    }

    /// <summary>
    /// Like CloseSession, the native call returns nothing, so failures are not reported.
    /// </summary>
    public void CloseDeviceWindow()
    {
        Close3wn();
    }
    #endregion

    #region Format Result
    /// <summary>
    /// Turns a native result into an exception. Zero passes through, so a method that returns
    /// normally always returns 0. Any other value throws, with the message set to the enum name.
    /// </summary>
    private int FormatCode(int code)
    {
        if (code == 0)
        {
            return code;
        }
        PrintErrorCode codeEnum = PrintErrorCode.UnknownError;
        // Codes with no PrintErrorCode member become UnknownError. A direct cast would otherwise
        // make the message a bare number, for example "-7".
        if (Enum.IsDefined(typeof(PrintErrorCode), code))
        {
            codeEnum = (PrintErrorCode)code;
        }
        throw new Exception(codeEnum.ToString());
    }
    /// <summary>
    /// Uses the same mapping as FormatCode: 0 is returned and every other code throws.
    /// </summary>
    private int FormatCode2(int code)
    {
        if (code == 0)
        {
            return code;
        }
        PrintErrorCode codeEnum = PrintErrorCode.UnknownError;
        if (Enum.IsDefined(typeof(PrintErrorCode), code))
        {
            codeEnum = (PrintErrorCode)code;
        }
        throw new Exception(codeEnum.ToString());
    }
    #endregion
}
