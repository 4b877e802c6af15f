/*
 * Answers GET api/sharedLinks by building a shareable link from a validated payload. It reads the
 * base address from the injected IPublicAddressService, appends the payload as a query parameter,
 * and returns one pair keyed by LinkType.Public's name.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Microsoft.AspNetCore.WebUtilities;
using VideoOS.ShareService.Services;

namespace VideoOS.ShareService.Controllers
{
    [Route("api/sharedLinks")]
    [ApiController]
    public class SharedLinksController : ControllerBase
    {
        private readonly IPublicAddressService _publicAddressService;

        public SharedLinksController(IPublicAddressService publicAddressService)
        {
            _publicAddressService = publicAddressService;
        }

        [HttpGet]
        public ActionResult<IEnumerable<KeyValuePair<string, string>>> Get(
            [Required]
            [MaxLength(1250)]
            [RegularExpression("^[A-Za-z0-9_-]+$",
                ErrorMessage = "Only Alphabets, Numbers and _- are allowed",
                MatchTimeoutInMilliseconds = 100)]
            string payload)
        {
            // A missing service or an unset address both yield 404 instead of throwing.
            var baseUri = _publicAddressService?.PublicAddress;
            if (baseUri == null)
            {
                return NotFound();
            }
            
            var links = new List<KeyValuePair<string, string>>();

            var query = new Dictionary<string, string> { { "payload", HttpUtility.UrlEncode(payload) } };
            // AddQueryString keeps any existing query on the base; for example, base /share with
            // payload ab_1 gives /share?payload=ab_1.
            links.Add(new KeyValuePair<string, string>(LinkType.Public.ToString(), QueryHelpers.AddQueryString(baseUri.ToString(), query)));

            return Ok(links);
        }
    }
}
