/// <summary>
/// The kind of garment, by the part of the doll that wears it.
/// </summary>
public enum TypeImage
{
    Head,
    Body,
    Foot
}
