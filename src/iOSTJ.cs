/// <summary>
/// Default iOS implementation <see cref="TJSystem"/>.
/// </summary>
public class iOSTJ : TJSystem
{}
