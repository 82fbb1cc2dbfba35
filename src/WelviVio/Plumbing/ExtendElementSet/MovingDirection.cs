/*
 * Declares three movement direction values.
 */
namespace WelviVio.Plumbing.ExtendElementSet
{
    /// <summary>
    /// Horizontal is first, so default and zero mean Horizontal, not undefined.
    /// </summary>
    public enum MovingDirection { Horizontal, Vertical, undefined }
}
