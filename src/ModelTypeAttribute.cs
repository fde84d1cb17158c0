/*
 * Attribute holding a MiteZa.io.FTypes value narrowed to a short in FileTypeCode; Reserved stays 0
 * unless set.
 */
using System;

internal sealed class ModelTypeAttribute : Attribute
{
    #region Fields

    public short FileTypeCode;

    public short Reserved;

    #endregion

    #region Constructors

    public ModelTypeAttribute(MiteZa.io.FTypes fType)
    {
        FileTypeCode = (short)fType;
    }

    #endregion
}
