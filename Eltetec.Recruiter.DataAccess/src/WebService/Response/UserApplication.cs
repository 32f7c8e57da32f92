/*
 * Holds the contact details of an applicant, mapping the snake_case name keys in the JSON to
 * properties.
 */
using Newtonsoft.Json;

namespace Eltetec.Recruiter.DataAccess.WebService.Response
{
    public class UserApplication
    {
        [JsonProperty("first_name")]
        public string FirstName { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }
    }
}
