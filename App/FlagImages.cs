using System.Drawing;

/// <summary>
/// The images the forms show: blank placeholders of the size in their names.
/// </summary>
public static class FlagImages
{
    public static Image Great_Britain_48 => new Bitmap(48, 48);
    public static Image Greece_48 => new Bitmap(48, 48);
    public static Image Sweden_48 => new Bitmap(48, 48);
    public static Image Norway_48 => new Bitmap(48, 48);
    public static Image pending_24 => new Bitmap(24, 24);
    public static Image succes_24 => new Bitmap(24, 24);
    public static Image failed_24 => new Bitmap(24, 24);
}
