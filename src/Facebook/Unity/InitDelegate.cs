/*
 * Parameterless callback used for initialization.
 */
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
