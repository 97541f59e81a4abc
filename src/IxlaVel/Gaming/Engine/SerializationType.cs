namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The forms GameEngine.Serialize and GameEngine.Deserialize write and read.
    /// </summary>
    public enum SerializationType
    {
        XML
    }
}
