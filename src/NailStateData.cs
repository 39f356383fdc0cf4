/*
 * Supplies the lockable state base with this state's name and fresh instances of this type.
 */
using ZenmeNia;

public class NailStateData : TallenorLockableStateData
{
    public override string GetStateName()
    {
        return "nailStateData";
    }

    public override TallenorLockableStateData Create()
    {
        return new NailStateData();
    }
}
