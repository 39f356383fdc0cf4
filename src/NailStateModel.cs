/*
 * Binds the generic lockable state model to the nail state data.
 */
using ZenmeNia;

public class NailStateModel : TallenorLockableStateModel<NailStateData>
{
}
