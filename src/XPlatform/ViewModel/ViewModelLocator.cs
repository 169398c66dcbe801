/*
 * Resolves the view models through MVVM Light's SimpleIoc container, registering them once in the
 * static constructor and handing them out through one property per type.
 */
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace QuariTro.XPlatform.ViewModel
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Runs once, before the first instance or static member is used, so the registrations
        /// exist before any getter resolves.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<vmHome>();
            SimpleIoc.Default.Register<vmArticle>();
            SimpleIoc.Default.Register<vmLesPlusLus>();
            SimpleIoc.Default.Register<vmAbout>();
        }

        public vmHome vmHome
        {
            get
            {
                // SimpleIoc caches the instance it creates, so every read returns the same vmHome
                // object; the other three properties behave the same way.
                return ServiceLocator.Current.GetInstance<vmHome>();
            }
        }

        public vmArticle vmArticle
        {
            get
            {
                return ServiceLocator.Current.GetInstance<vmArticle>();
            }
        }

        public vmLesPlusLus vmLesPlusLus
        {
            get
            {
                return ServiceLocator.Current.GetInstance<vmLesPlusLus>();
            }
        }

        public vmAbout vmAbout
        {
            get
            {
                return ServiceLocator.Current.GetInstance<vmAbout>();
            }
        }
    }
}
