/*
 * Lets an implementer report, for a given row index, whether borders are exceeded.
 */
namespace GenuineLogViewer.UserInterface.Grid 
{
	#region Using directives


	#endregion

	public interface ICheckOnBorders 
  {
		bool IsBordersExceeded( int row );
	}
}
