/*
 * Contract for recording which page type belongs to each AppPages key.
 */
using System;

namespace QuariTro.Xamarin.Infrastructure
{
    public interface INavigationService
    {
        void Configure(AppPages pageKey, Type pageType);
    }
}
