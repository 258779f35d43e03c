/*
 * Groups one fetus entry and a list of child entries into a single registration request.
 */
using System.Collections.Generic;

using GarviDor.Core.Http;

namespace GarviDor
{
    public class RegisterChildrenRequest
    {
        public LoginFetusRequest FetusModel { get; set; }
        public List<LoginChildRequest> ChildModelList { get; set; }
    }
}
