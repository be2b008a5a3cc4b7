/*
 * Holds enums shared by the WM6 controls. BXDataRepeaterValueElement uses ImageType to choose how
 * RenderImage draws a value, and it also stores a Types value and a UoMAlignment.
 */
using System;

namespace BXMobileClientFrameworkWM6.Utilities
{
    #region Enums

    public enum Types
    {
        String,
        Date,
        Time,
        Value,
        Measurement,
        Quantity,
        Percent,
        Price,
        Integer,
        Boolean,
        FileName,
        Folder,
        Image,
        Button,
        Double
    }

    public enum MessageType
    {
        Error,
        Warning,
        Information
    }


    /// <summary>
    /// RenderImage throws for any value outside these seven. Only Image draws a non-bool value; the
    /// other modes draw only when given true.
    /// </summary>
    public enum ImageType
    {
        Image,
        Ellipse,
        Rectangle,
        CheckMark,
        Cross,
        Details,
        POISet
    }
    public enum Ellipsize
    {
        None,
        Begin,
        End
    }

    public enum UoMAlignment
    {
        None,
        Prefix,
        PrefixWithSpace,
        PostFix,
        PostFixWithSpace
    }
    public enum DisplayTypes
    {
        None,
        Address,
        GPSCoordinate,
        LinkToWeb,
        Telephone,
        Email,
        Photo,
        Signature
    }
    #endregion

}
