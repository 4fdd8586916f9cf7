/*
 * Carries sort settings, defaulting to CreationDate ascending; the defaults give
 * "orderBy=CreationDate&isAscendingOrder=True".
 */
namespace Dranovex.Api.Shared.Models
{
    public class OrderingQueryDto
    {
        public string OrderBy { get; set; } = "CreationDate"; 
        public bool IsAscendingOrder { get; set; } = true;
        
        public string AsQueryString()
        {
            return $"orderBy={OrderBy}&isAscendingOrder={IsAscendingOrder}";
        }
    }
}
