/*
 * Sets out the COM calls FoxPro makes. Program makes them in this order: URL, API key, Init and
 * Login, then one upload or download.
 */
using System;
using System.Runtime.InteropServices;

namespace Talvano.Webshop.Client.Library.Fox.V1
{
    /// <summary>
    /// The calls the ERP's FoxPro program makes on FoxClient through COM.
    /// </summary>
    [ComVisible(true)]
    [Guid("3c1f5b0e-6d2a-4c8e-9a41-7f2b8e5d9c10")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFoxClient
    {
        void SetWebshopUrl(string url);
        void SetApiKey(string key);
        void Init();
        void Login(string email, string password);
        void UploadCategories();
        /// <summary>
        /// Program prints this result, and the result of UploadAddresses, as the text of what was
        /// not uploaded.
        /// </summary>
        string UploadClients();
        string UploadAddresses();
        void UploadProducts();
        void UploadSales();
        void DownloadOrders(DateTime? fromDate = null);
    }
}
