using Passenger;
using LanvoDex;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Content;
using MonoDroid.UrlImageStore;

namespace Passenger.Utils
{
    #region class ImageManager

    //This image class allows for multiple download requests on the main url by queueing up the download requests in a url store.
    //As each requst is downloading the active image is replaced with an requestor.
    //When the queued request are downloaded and stored the next item in the queue is download then updated into the application.
    public class ImageManager : IUrlImageUpdated
    {
        public delegate void ImageLoadedDelegate(string pId, Drawable pImage);
        public event ImageLoadedDelegate ImageLoaded;
        private ProgressBar iProgressBar;
        private ImageView iImageView;
        private UrlImageStore iImageStore;
        private ImageView.ScaleType iScaleType = ImageView.ScaleType.FitCenter;

        public ImageManager(ImageView pImageView, ImageView.ScaleType pScaleType)
        {
            iImageView = pImageView;
            iScaleType = pScaleType;
            iImageStore = new UrlImageStore(100, "DriverImages");
        }

        #region Public Methods

        //Allows for the deleting of the component files stored locally to the device.
        public void DeleteCachedFiles()
        {
            iImageStore.DeleteCachedFiles();
        }

        //This part of the class is the primary interface to the image manager.
        //It needs a key and an image url, but having a drawable image for the default image is optional (it used to be a requirement).
        //This class caches the components on the device so that they do not have to be redownloaded.
        public BitmapDrawable GetImage(string pKey, string pImageUrl, Drawable pDefaultImage)
        {
            Drawable image = null;
            //Try to download the image.  If this is null it is being downloaded.
            if (!StringUtils.IsNullOrEmpty(pImageUrl))
            {
                iProgressBar = new ProgressBar(Application.MyApplication);
                // Passing this as the listener means UrlImageUpdated is called once the queued
                // download is stored, and the result is forwarded through ImageLoaded.
                image = iImageStore.RequestImage(pKey, pImageUrl, this);
                if (image == null)
                {
                    //The download of the component image is queued up.   Show the default image until the download completes.
                    int x = (iImageView.Width - 20) / 2;
                    int y = (iImageView.Height - 20) / 2;
                    // The spinner is laid out 20 pixels in from the left and top, with right and
                    // bottom at the view's centre less 10; on a 200 by 100 view that gives x 90
                    // and y 40.
                    iProgressBar.Layout(20, 20, x, y);
                    iImageView.SetImageDrawable(pDefaultImage);
                    // The caller gets the default drawable cast to BitmapDrawable, so a default of
                    // any other drawable type throws here; a null default passes through as null.
                    return (BitmapDrawable)pDefaultImage;
                }
                else
                {
                    //The download has completed.   So display it and return it to the method that called this.
                    return (BitmapDrawable)ShowImage(pKey, image);
                }
            }
            else
            {
                //There was an empty url passed in for the download image.
                //Display the default image.
                iImageView.SetImageDrawable(pDefaultImage);
                return (BitmapDrawable)pDefaultImage;
            }
        }
        #endregion

        #region Callbacks

        //Primary callback for when the image is downloaded.   The update is processed on the main thread.
        public void UrlImageUpdated(string id, Drawable image)
        {
            // Raising with no subscribers is skipped, so a finished download is only reported to
            // code that attached to ImageLoaded.
            if (ImageLoaded != null)
                ImageLoaded(id, image);
        }
        #endregion

        #region Private Methods

        //This method queues up the image update to the main thread and then context switches to the ui thread so that the main thread can finish.
        private Drawable ShowImage(string pKey, Drawable image)
        {
            // The view changes are posted to the UI thread, so they may run after this method has
            // already returned the image to the caller.
            Application.MyApplication.RunOnUiThread(() =>
            {
                iImageView.SetScaleType(iScaleType);
                // The tag keeps a reference to the drawable currently displayed by the view.
                iImageView.Tag = image;
                iImageView.SetImageDrawable(image);
            });
            return image;

        }
        #endregion



        #region Public Properties
        //Allows for access to the image store object.
        public UrlImageStore ImageStore
        {
            get { return this.iImageStore; }
        }

        #endregion
    }
    #endregion
}
