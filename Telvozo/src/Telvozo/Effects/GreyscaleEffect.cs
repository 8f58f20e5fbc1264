namespace Telvozo.Effects
{
    /// <summary>
    /// Renders the input in greyscale.
    /// </summary>
    public sealed class GreyscaleEffect : InputShaderEffect<GreyscaleEffect>
    {
    }
}
