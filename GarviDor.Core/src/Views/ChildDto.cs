/*
 * Display item for a child whose ToString gives the name but whose equality uses only ChildID, so
 * two items with the same ID and different names are equal. A null ID hashes to 0, and two null
 * IDs compare equal, matching Equals.
 */
namespace GarviDor.Core.Views
{
    using GarviDor.Core.Bootstrap;
    using GarviDor.Core.Models.Entity;
    using GarviDor.Core.Models.Logic;
    using MvvmCross.Core.ViewModels;

    public class ChildDto
    {
        public string ChildID { get; set; }
        public string ChildName { get; set; }

        public override string ToString()
        {
            return this.ChildName;
        }

        public override bool Equals(object obj)
        {
            var target = obj as ChildDto;

            if (target == null)
            {
                return false;
            }

            return target.ChildID == this.ChildID;
        }

        public override int GetHashCode()
        {
            if (this.ChildID == null)
            {
                return 0;
            }

            return this.ChildID.GetHashCode();
        }
    }
}
