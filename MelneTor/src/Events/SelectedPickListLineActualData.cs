/*
 * Holds a pick list line's open, planned and picked quantities; SetQuantities derives the picked
 * amount from the other two.
 */
namespace MelneTor.Events
{
    public class SelectedPickListLineActualData
    {
        public decimal OpenQuantityUoM { get; set; }
        public decimal PickedQuantityUoM { get; set; }
        public decimal PlannedQuantityUoM { get; set; }

        public void SetQuantities(decimal openQuantityUoM, decimal plannedQuantityUom, string uom)
        {
            OpenQuantityUoM = openQuantityUoM;
            PlannedQuantityUoM = plannedQuantityUom;
            // Picked is planned minus open, so planned 10 and open 4 gives 6; open above planned
            // gives a negative value.
            PickedQuantityUoM = plannedQuantityUom - openQuantityUoM;
        }
    }
}
