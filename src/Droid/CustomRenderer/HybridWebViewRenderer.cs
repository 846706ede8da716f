/*
 * Hosts a payment form inside an Android WebView for the shared HybridWebView control. The first
 * time the renderer gets an element, it builds a WebView, registers a JavaScript bridge object,
 * and POSTs a form body to the URL held in objPayGatewayDetails.Param4. getPostString assembles
 * that body: it derives a 20-character transaction id, computes a lowercase SHA-512 hex hash over
 * a pipe-joined field sequence, and writes the pipe string and the hash back onto the element. The
 * element is told about the transaction through InvokeAction before the page loads. Later, page
 * script calls success or failure on the bridge, which passes the payment id back the same way.
 */
using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using Java.Interop;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(HybridWebView), typeof(HybridWebViewRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class HybridWebViewRenderer : ViewRenderer<NativeControls.HybridWebView, Android.Webkit.WebView>
    {
        /// <summary>
        /// The shared element, captured in OnElementChanged. getPostString and the bridge both read
        /// and write its objPayGatewayDetails, so it must be stored before the WebView is built.
        /// </summary>
        NativeControls.HybridWebView hybridWebView;
        Context _context;
        /// <summary>
        /// One client instance per renderer, attached to the WebView after the POST is issued.
        /// </summary>
        WebViewClient webViewClient = new MyWebViewClient();
        public HybridWebViewRenderer(Context context) : base(context)
        {
            _context = context;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<HybridWebView> e)
        {
            base.OnElementChanged(e);
            try
            {
                // Only a non-null new element replaces the stored one, so a detach with a null
                // NewElement keeps the previous reference.
                if (e.NewElement != null)
                {
                    hybridWebView = e.NewElement as NativeControls.HybridWebView;
                }

                // The WebView is built and the form is posted only while Control is still null.
                // SetNativeControl below makes Control non-null, so later element changes reuse
                // the existing page without posting again.
                if (Control == null)
                {
                    Android.Webkit.WebView webView = new Android.Webkit.WebView(_context);
                    webView.Settings.JavaScriptEnabled = true;
                    webView.Settings.SetSupportZoom(true);
                    webView.Settings.DomStorageEnabled = true;
                    webView.Settings.LoadWithOverviewMode = true;
                    webView.Settings.UseWideViewPort = true;
                    webView.Settings.CacheMode = CacheModes.NoCache;
                    webView.Settings.SetSupportMultipleWindows(true);
                    webView.Settings.JavaScriptCanOpenWindowsAutomatically= true;
                    // Exposes the bridge to page script under this name. The bridge copies the
                    // element reference now, so it holds whatever hybridWebView was at this
                    // moment.
                    webView.AddJavascriptInterface(new PayUJavaScriptInterface(hybridWebView), "PayUMoney");

                    Java.Lang.StringBuilder url = new Java.Lang.StringBuilder();
                    url.Append(hybridWebView.objPayGatewayDetails.Param4);
                    // getPostString runs here, so the hash, the transaction id and the
                    // InvokeAction notification all happen before the page request starts. If it
                    // throws partway, whatever part of the body was built is still posted.
                    webView.PostUrl(url.ToString(), Encoding.UTF8.GetBytes(getPostString()));
                    webView.SetWebViewClient(webViewClient);
                    SetNativeControl(webView);
                }
            }
            catch (Exception ex)
            {
                // An exception before SetNativeControl leaves Control null, so the next element
                // change goes through the build-and-post block again.
                ModCommon.TraceLog("Error HybridWebViewRenderer - OnElementChanged" + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Methods
        /// </summary>
        /// <returns>The post string.</returns>
        private string getPostString()
        {
            Java.Lang.StringBuilder strBuilder = new Java.Lang.StringBuilder();
            try
            {
                // Field order of the hash input. Each entry adds its value followed by a pipe.
                // Only key, txnid, amount, productinfo, firstname, email, udf1 and udf2 carry
                // values; udf3 to udf10 fall to the else branch and add empty segments. So after
                // udf2's value come nine pipes, and then Param2 is appended after the loop.
                String[] hashVarsSequence = "key|txnid|amount|productinfo|firstname|email|udf1|udf2|udf3|udf4|udf5|udf6|udf7|udf8|udf9|udf10".Split('|');
                Random rnd = new Random();
                // The transaction id comes from a SHA-512 hex digest, 128 characters, of a string
                // that includes the current time; the next step keeps its first 20 hex characters.
                // If hashing failed and returned an empty string, Substring throws, and the outer
                // catch returns an empty body.
                String strHash = Generatehash512(rnd.ToString() + System.DateTime.Now);
                String txnid1 = strHash.ToString().Substring(0, 20);
                // Reset so that a repeated call starts a fresh sequence instead of appending to an
                // earlier one.
                hybridWebView.hash_string = "";


                foreach (String str in hashVarsSequence)
                {
                    if (str == "key")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.Param1;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }

                    else if (str == "txnid")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + txnid1;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else if (str == "amount")
                    {
                        // Format g29 drops trailing zeros: 100.50 becomes 100.5 and 250.00 becomes
                        // 250. The POST body formats amount the same way, so the hashed amount and
                        // the posted amount match character for character.
                        hybridWebView.hash_string = hybridWebView.hash_string + Convert.ToDecimal(hybridWebView.objPayGatewayDetails.TotalAmount).ToString("g29");
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else if (str == "productinfo")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.ProductInfo;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else if (str == "firstname")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.Firstname;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else if (str == "email")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.Email;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else if (str == "udf1")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.Udf1;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else if (str == "udf2")
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.Udf2;
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }
                    else
                    {
                        hybridWebView.hash_string = hybridWebView.hash_string + "";
                        hybridWebView.hash_string = hybridWebView.hash_string + "|";
                    }

                }
                // Param2 closes the sequence directly after the pipe left by udf10, e.g.
                // …|u2|||||||||P2 where P2 is the Param2 value.
                hybridWebView.hash_string = hybridWebView.hash_string + hybridWebView.objPayGatewayDetails.Param2;
                // The lowercase digest is stored as Hash1; it is sent as the hash field and also
                // included in the message to the element below.
                hybridWebView.objPayGatewayDetails.Hash1 = Generatehash512(hybridWebView.hash_string).ToLower();


                hybridWebView.objPayGatewayDetails.Param3 = "YOUR_PARAM3_SECRET";
                // Notifies the element with a pipe-separated message: the literal TransID, then
                // the transaction id, Udf1 and the hash, in that order.
                hybridWebView.InvokeAction("TransID|" + txnid1 + "|" + hybridWebView.objPayGatewayDetails.Udf1 + "|" + hybridWebView.objPayGatewayDetails.Hash1);

                // Builds the form body field by field joined with ampersands. Values are appended
                // exactly as stored, without URL encoding.
                strBuilder.Append("hash=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Hash1);
                strBuilder.Append("&");
                strBuilder.Append("txnid=");
                strBuilder.Append(txnid1);
                strBuilder.Append("&");

                strBuilder.Append("key=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Param1);
                strBuilder.Append("&");
                strBuilder.Append("amount=");
                strBuilder.Append(Convert.ToDecimal(hybridWebView.objPayGatewayDetails.TotalAmount).ToString("g29"));
                strBuilder.Append("&");
                strBuilder.Append("firstname=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Firstname);
                strBuilder.Append("&");
                strBuilder.Append("email=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Email);
                strBuilder.Append("&");
                strBuilder.Append("phone=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Mobile);
                strBuilder.Append("&");
                strBuilder.Append("productinfo=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.ProductInfo);
                strBuilder.Append("&");
                strBuilder.Append("surl=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.SUCCESS_URL);
                strBuilder.Append("&");
                strBuilder.Append("furl=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.FAILED_URL);
                strBuilder.Append("&");
                // curl is given the same FAILED_URL as furl.
                strBuilder.Append("curl=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.FAILED_URL);
                strBuilder.Append("&");
                strBuilder.Append("udf1=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Udf1);
                strBuilder.Append("&");
                strBuilder.Append("udf2=");
                strBuilder.Append(hybridWebView.objPayGatewayDetails.Udf2);
                strBuilder.Append("&");
                strBuilder.Append("service_provider=");
                strBuilder.Append("payu_paisa");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HybridWebViewRenderer - getPostString" + ex.Message.ToString() + ex.StackTrace);
            }

            // On an exception, the fields appended so far are returned, possibly nothing.
            return strBuilder.ToString();
        }
        /// <summary>
        /// Turns each byte into two lowercase hex digits. The 0xFF mask keeps the value in 0–255,
        /// and a leading 0 is added for values below 16, so 0x0A gives 0a and 0xF3 gives f3.
        /// </summary>
        private static String bytesToHexString(byte[] bytes)
        {
            Java.Lang.StringBuffer ret = new Java.Lang.StringBuffer();
            try
            {

                for (int i = 0; i < bytes.Length; i++)
                {
                    String hex = Java.Lang.Integer.ToHexString(0xFF & bytes[i]);
                    if (hex.Length == 1)
                    {
                        ret.Append('0');
                    }
                    ret.Append(hex);
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HybridWebViewRenderer - bytesToHexString" + ex.Message.ToString() + ex.StackTrace);
            }

            return ret.ToString();
        }

        /// <summary>
        /// Method to calculate the hash of a string with the given algorithm
        /// </summary>
        /// <param name="type">The hash algorithm name</param>
        /// <param name="str">Hash sequence</param>
        /// <returns>Hash String</returns>
        public string hashCal(string type, string str)
        {
            // Digests the ASCII bytes of str with the named algorithm and hex-encodes them two
            // digits per byte. Characters outside ASCII become question marks before hashing. An
            // unknown algorithm name is caught, leaving the buffer empty, so the result is an
            // empty string.
            Java.Lang.StringBuffer hashString = new Java.Lang.StringBuffer();
            try
            {
                Java.Security.MessageDigest md = null;
                md = Java.Security.MessageDigest.GetInstance(type);
                md.Reset();
                md.Update(Encoding.ASCII.GetBytes(str.ToString()));
                byte[] mdbArray = md.Digest();
                for (int i = 0; i < mdbArray.Length; i++)
                {
                    String hex = Java.Lang.Integer.ToHexString(0xFF & mdbArray[i]);
                    if (hex.Length == 1)
                    {
                        hashString.Append("0");
                    }
                    hashString.Append(hex);
                }
            }
            catch (Java.Security.NoSuchAlgorithmException)
            {
            }

            return hashString.ToString();
        }
        /// <summary>
        /// Returns the SHA-512 digest of the UTF-8 bytes of text as 128 lowercase hex characters,
        /// two per byte via the x2 format. Any failure is logged and yields an empty string.
        /// Because it encodes as UTF-8 rather than ASCII, its result differs from hashCal's for
        /// non-ASCII input.
        /// </summary>
        public string Generatehash512(string text)
        {
            string hashString = "";
            try
            {
                byte[] message = Encoding.UTF8.GetBytes(text);

                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] hashValue;
                System.Security.Cryptography.SHA512Managed sha512hasher = new System.Security.Cryptography.SHA512Managed();
                hashValue = sha512hasher.ComputeHash(message);
                foreach (byte b in hashValue)
                {
                    hashString += string.Format("{0:x2}", b);
                }
            }

            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HybridWebViewRenderer - Generatehash512" + ex.Message.ToString() + ex.StackTrace);
            }

            return hashString;
        }

        /// <summary>
        /// Bridge object handed to the WebView; the Export and JavascriptInterface attributes make
        /// its two methods callable from page script. Both forward only the paymentId string to the
        /// element's InvokeAction and do nothing with id. The element therefore receives the same
        /// kind of message for success and for failure.
        /// </summary>
        public class PayUJavaScriptInterface : Java.Lang.Object
        {
            NativeControls.HybridWebView hybridWebView;
            string orderID;

            public PayUJavaScriptInterface(NativeControls.HybridWebView objWebView)
            {
                hybridWebView = objWebView;
            }

            [Export]
            [JavascriptInterface]
            public void success(long id, string paymentId)
            {
                hybridWebView.InvokeAction(paymentId);
            }
            [Export]
            [JavascriptInterface]
            public void failure(long id, string paymentId)
            {
                hybridWebView.InvokeAction(paymentId);
            }
        }

        private class MyWebViewClient : WebViewClient
        {
            public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);
            }
            

            /// <summary>
            /// Cancels the request on any SSL certificate error, so such a page does not load. The
            /// page-start and page-finish overrides above only call the base.
            /// </summary>
            public override void OnReceivedSslError(Android.Webkit.WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
            {
                handler.Cancel();
            }
        }
    }
}
