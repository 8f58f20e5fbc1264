namespace Telvozo.Effects
{
    /// <summary>
    /// Renders the input with its colours inverted.
    /// </summary>
    public sealed class InvertColorEffect : InputShaderEffect<InvertColorEffect>
    {
    }
}
