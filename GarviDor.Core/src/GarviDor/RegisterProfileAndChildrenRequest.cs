/*
 * Groups a user profile with one fetus entry and a list of child entries, so all three can go in a
 * single request.
 */
using System.Collections.Generic;

using GarviDor.Core.Http;

namespace GarviDor
{
    public class RegisterProfileAndChildrenRequest
    {
        public LoginProfileRequest UserModel { get; set; }
        public LoginFetusRequest FetusModel { get; set; }
        public List<LoginChildRequest> ChildModelList { get; set; }
    }
}
