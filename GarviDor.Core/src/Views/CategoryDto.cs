/*
 * Display item for a category, compared only by CategoryName so lists and selections match by
 * name. GetHashCode returns 0 for a null name, keeping it consistent with Equals, where two null
 * names are equal.
 */
namespace GarviDor.Core.Views
{
    using GarviDor.Core.Models.Entity;

    public class CategoryDto
    {
        public string CategoryName { get; set; }
        public override string ToString()
        {
            return this.CategoryName;
        }

        public override bool Equals(object obj)
        {
            var target = obj as CategoryDto;

            if (target == null)
            {
                return false;
            }

            return target.CategoryName == this.CategoryName;
        }

        public override int GetHashCode()
        {
            if (this.CategoryName == null)
            {
                return 0;
            }

            return this.CategoryName.GetHashCode();
        }
    }
}
