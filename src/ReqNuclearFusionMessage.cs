/// <summary>
/// Girls and reactor request.
/// </summary>
public class ReqNuclearFusionMessage : Message
{
    public int ParticleId { get; set; }
    public byte OperateType { get; set; }
    public int Num { get; set; }
}
