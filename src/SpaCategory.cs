/// <summary>
/// The spa steps, in the order of the category column; PimpleSwab is the pimple step's second
/// tool and None is no step.
/// </summary>
public enum SpaCategory
{
	None,
	Cleanser,
	Mask,
	Pimple,
	PimpleSwab,
	Nosestrip,
	Steam,
	Pouch,
	Concealer,
	Perfume,
}
