/*
 * Empty abstract base whose protected constructor lets only subclasses create instances.
 */
using System.Windows.Forms;
using Sprites;

public abstract class TileCategoryMembershipBase
{
	protected TileCategoryMembershipBase()
	{
	}
}
