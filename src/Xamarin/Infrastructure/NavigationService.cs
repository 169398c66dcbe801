/*
 * Records, for each AppPages key, the page type that Configure last gave it.
 */
using System;
using System.Collections.Generic;

namespace QuariTro.Xamarin.Infrastructure
{
    public class NavigationService : INavigationService
    {
        readonly Dictionary<AppPages, Type> _pagesByKey = new Dictionary<AppPages, Type>();

        public void Configure(AppPages pageKey, Type pageType)
        {
            // Assignment, not Add: a repeated key replaces its type without throwing.
            _pagesByKey[pageKey] = pageType;
        }
    }
}
