/*
 * Static helpers used across the app. They store and read string settings in
 * Application.Current.Properties, turn JSON text into a model type, and upload a local photo as
 * multipart form data to the file service under HttpClientProvider's base address. A value written
 * by WriteAppSetting is read back by ReadAppSetting under the same key. The write is queued to the
 * main thread, so a read made right after the call may still see the old value.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.IO;
using Microsoft.CSharp;
using System.Net.Http.Headers;

namespace DranoLia.Utils
{
    public class GlobalFunction
    {
        public static void WriteAppSetting(string key, string value)
        {
            // Queued on the main thread and not awaited, so the method returns before the value is
            // stored or saved. Any failure is swallowed, and the caller gets no signal.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Set a value
                    if (Application.Current.Properties.ContainsKey(key))
                    {
                        // Removed first because Properties.Add throws when the key already exists.
                        Application.Current.Properties.Remove(key);
                    }
                    Application.Current.Properties.Add(key, value);
                    // Saves the whole Properties dictionary so the value survives an app restart.
                    await Application.Current.SavePropertiesAsync();
                }
                catch (Exception)
                {

                }
            });
        }
        /// <summary>
        /// Returns an empty string for a missing key. Because of the "as string" cast, it returns
        /// null when the stored value is not a string.
        /// </summary>
        public static string ReadAppSetting(string key)
        {
            // Reading Key 
            if (Application.Current.Properties.ContainsKey(key))
                return Application.Current.Properties[key] as string;
            else
                return "";

        }
        /// <summary>
        /// The text must be a JSON object, because JObject.Parse throws on arrays, bare values or
        /// invalid JSON. The parsed object is written back to a string and then deserialized into
        /// TResult.
        /// </summary>
        public static TResult ModelConverter<TResult>(string jsonString)
        {
            var jsonbject = JObject.Parse(jsonString);
            string sJson = JsonConvert.SerializeObject(jsonbject);
            TResult result = JsonConvert.DeserializeObject<TResult>(sJson);
            return result;
        }
        public static async Task<string> UploadPhoto(string fileUrl,string memberID, string upload_Token, string destinationFileName = "", bool AllowToken = false, Dictionary<string, string> Headers = null)
        {
            try
            {

            string strFileName = System.IO.Path.GetFileName(fileUrl);
            // Gives the extension without its dot: "/tmp/a.jpg" yields "jpg".
            string strFileExt = System.IO.Path.GetExtension(fileUrl).Replace(".", string.Empty);
             string FileServiceURL = "";

                FileServiceURL = Services.HttpClientProvider.HttpClientProvider.BaseAddress + "mobile/fileservice/Upload/MembersProfile/";


            byte[] imageArray = null;

                // Reads the whole file through PCLStorage into imageArray. The StreamReader is
                // used only for its BaseStream.
                using (var  reader = new StreamReader(await (await PCLStorage.FileSystem.Current.GetFileFromPathAsync(fileUrl)).OpenAsync(PCLStorage.FileAccess.Read)))
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        reader.BaseStream.CopyTo(memoryStream);
                        imageArray = memoryStream.ToArray();
                    }
                }

                // use content type multipart/form-data
                using (var client = new System.Net.Http.HttpClient())
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    // The token is passed as the header scheme with no parameter, so the
                    // Authorization header carries just the token text.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(upload_Token);
                    if (Headers != null)
                    {
                        foreach (var item in Headers)
                        {
                            client.DefaultRequestHeaders.Add(item.Key, item.Value);
                        }
                    }

                    var imageContent = new ByteArrayContent(imageArray);
                    // The photo field value is the member id, a slash, then the extension: member
                    // "42" uploading a.jpg sends "42/jpg".
                    var MemberIDContent = new StringContent(memberID + "/"+ strFileExt);
                    var fileUploadRequest = new System.Net.Http.MultipartFormDataContent();
                    fileUploadRequest.Add(imageContent, "files", strFileName);
                    fileUploadRequest.Add(MemberIDContent, "photo");

                    var response = await client.PostAsync(FileServiceURL, fileUploadRequest);
                    // Returns the response body whatever the HTTP status code is.
                    return  response.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                // A failure returns the exception message instead of a body, so callers get a
                // string in both cases.
                return ex.Message;
            }
        }
    }
}
