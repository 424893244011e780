/*
 * Declares one asynchronous operation that drops the cached entry for a given URL.
 */
namespace EvteNo.Core.Abstractions;

public interface IImageCache
{
	Task RemoveAsync(string url);
}
