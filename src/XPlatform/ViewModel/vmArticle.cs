/*
 * Drives the article detail view. SetArticle stores a summary article and starts LoadData, which
 * fetches the full article through LiveAccess when its content is empty and then replaces Article
 * with the result. IsLoading blocks overlapping loads. If the article changes during a fetch, a
 * follow-up load runs once the current one finishes. Share hands the article to the platform share
 * sheet and, on success, notifies the service.
 */
using QuariTro.XPlatform.Model;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuariTro.XPlatform.ViewModel
{
    public class vmArticle : BaseViewModel
    {

        public vmArticle() : base()
        {
            Article = new mArticle();
            Commentaires = new System.Collections.ObjectModel.ObservableCollection<mCommentaire>();

            // The canExecute delegate reads IsLoading each time it is queried, and SetArticle
            // calls CanExecute directly, so it sees the current value.
            LoadDataCommand = new Command(
                execute: () =>
                {
                    LoadData();
                },
                canExecute: () =>
                {
                    return !IsLoading;
                });

            IsLoading = false;
            CssStyle = string.Empty;
            TextSize = 14;
        }

        bool _isLoading;
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        mArticle _article;
        public mArticle Article
        {
            get
            {
                return _article;
            }
            set
            {
                _article = value;
                OnPropertyChanged("Article");
            }
        }

        System.Collections.ObjectModel.ObservableCollection<mCommentaire> _commentaires;
        public System.Collections.ObjectModel.ObservableCollection<mCommentaire> Commentaires
        {
            get
            {
                return _commentaires;
            }
            set
            {
                _commentaires = value;
                OnPropertyChanged("Commentaires");
            }
        }

        /// <summary>
        /// Gets the command that initiated the data-load operation.
        /// </summary>
        public Command LoadDataCommand { get; private set; }

        
        /// <summary>
        /// If a load is already running, Execute is skipped. The running LoadData notices the new
        /// Article when it finishes and loads it then.
        /// </summary>
        public void SetArticle(mArticle article)
        {
            Article = article;

            //Trigger the loading of the Article
            if (LoadDataCommand.CanExecute(null))
                LoadDataCommand.Execute(null);
        }

        public async void LoadData()
        {
            if (IsLoading) return;

            // The article is captured here so that, after the await, a change made by SetArticle
            // can be told apart from this load's own result.
            var article = Article;
            mArticle result = null;
            try
            {
                IsLoading = true;

                //Track analytics
                Analytics.TrackEvent("Article Read", new Dictionary<string, string> { { "OS", Definitions.OS } });

                ArticleURLText = string.Empty;

                //Get Top detail of article from the API if Content is null or empty
                if (Article.Content == null || Article.Content.Length <= 0)
                {
                    //Load the full article details
                    result = await LiveAccess.LoadArticle(Article);
                    //Another article was set while this one was loading: leave it, it is loaded next
                    if (Article != article) return;
                    ArticleURLText = result.Uri;
                    // Web-view articles keep only a preview. If the trimmed content is over 300
                    // characters, it is cut to its first 290 untrimmed characters plus "...", 293
                    // in all, so 500 characters become 293. The link text also changes.
                    if (result.IsWebView)
                    {
                        if (result.Content.Trim().Length > 300)
                        {
                            //Read More...
                            result.Content = result.Content.Substring(0, 290) + "...";
                            ArticleURLText = "Lire la suite";
                        }
                    }
                    // After this assignment Article equals result, so the check in finally does
                    // not start another load.
                    Article = result;
                }
                else
                {
                    // Content already present means no request is made and no link text is shown.
                    ArticleURLText = string.Empty;
                }
            }
            catch
            {
                // Any failure ends with this alert and leaves Article as it was. This includes a
                // failed request or reading a null Content from the result.
                ApplicationMessageBox.Show("Une erreur est survenue lors du chargement de l'article.", "Oops!");
            }
            finally
            {
                IsLoading = false;
                // Only a third article, set while this load ran, triggers another LoadData.
                // Neither the original article nor this load's result does, so this cannot loop by
                // itself. IsLoading is cleared first so the guard lets the new call through.
                if (Article != article && Article != result)
                    LoadData();
            }
        }

        /// <summary>
        /// Only records an analytics event; nothing is loaded.
        /// </summary>
        public void LoadData_Web()
        {
            //Track analytics
            Analytics.TrackEvent("Article Web", new Dictionary<string, string> { { "OS", Definitions.OS } });
        }


        public async Task Share()
        {
            try
            {
                var message = new ShareMessage
                {
                    Url = Article.Uri,
                    Title = Article.Title,
                    Text = Article.Teaser,
                };

                // The share call reports whether the share went through. The analytics event and
                // the server notice happen only when it returns true.
                if (await CrossShare.Current.Share(message))
                {
                    //Track analytics
                    Analytics.TrackEvent("Article Share", new Dictionary<string, string> { { "OS", Definitions.OS } });

                    try
                    {
                        // Not awaited: ShareArticle is async void and catches its own failures, so
                        // this call returns at once.
                        LiveAccess.ShareArticle(Article);
  
                    }
                    catch
                    {
                        //do nothing
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// CSS Style for the webview
        /// </summary>
        string _cssStyle;
        public string CssStyle
        {
            get
            {
                return _cssStyle;
            }
            set
            {
                _cssStyle = value;
                OnPropertyChanged("CssStyle");
            }
        }

        int _textSize;
        public int TextSize
        {
            get
            {
                return _textSize;
            }
            set
            {
                _textSize = value;
                OnPropertyChanged("TextSize");
            }
        }

        string _articleURLText;
        public string ArticleURLText
        {
            get
            {
                return _articleURLText;
            }
            set
            {
                _articleURLText = value;
                OnPropertyChanged("ArticleURLText");
            }
        }
    }
}
