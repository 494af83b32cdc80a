/// <summary>
/// A parameterless callback, used in the tests as a tutorial step's milestone.
/// </summary>
public delegate void Milestone();
