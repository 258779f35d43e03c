/*
 * Contract for looking up Anniversary records by a child ID string.
 */
using System.Collections.Generic;
using GarviDor.Core.Models.Entity;

namespace GarviDor.Core.Services
{
    public interface IAnniversaryService
    {
        List<Anniversary> FindById(string childId);
    }
}
