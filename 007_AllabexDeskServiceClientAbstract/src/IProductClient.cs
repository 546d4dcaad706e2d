/*
 * Declares product listing and favorite product management. GetProductsAsync and
 * GetFavoriteProductsAsync share GetProductsRequest, and the latter returns a plain list of
 * FavoriteProductResponse.
 */
using Allabex.DeskService.Common.Requests.Products;
using Allabex.DeskService.Common.Responses;
using Allabex.DeskService.Common.Responses.Products;

namespace Allabex.DeskService.Client.Abstract;

public interface IProductClient : IEntityClient
{
    Task<ProductsResponse> GetProductsAsync(GetProductsRequest request, CancellationToken cancellationToken = default);
    Task<List<FavoriteProductResponse>> GetFavoriteProductsAsync(GetProductsRequest request, CancellationToken cancellationToken = default);
    /// <summary>
    /// Adding and removing favorites each answer with a BoolResponse flag.
    /// </summary>
    Task<BoolResponse> AddFavoriteProductsAsync(AddFavoriteProductsRequest request, CancellationToken cancellationToken = default);
    Task<BoolResponse> RemoveFavoriteProductsAsync(RemoveFavoriteProductsRequest request, CancellationToken cancellationToken = default);
}
