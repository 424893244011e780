/*
 * Fulfils the image-cache contract with a removal call that returns an already completed task for
 * any URL.
 */
using EvteNo.Core.Abstractions;

namespace EvteNo.Services;

public sealed class ImageCache : IImageCache
{
    public Task RemoveAsync(string? url)
    {
        if (string.IsNullOrWhiteSpace(url)) return Task.CompletedTask;

        return Task.CompletedTask;
    }
}
