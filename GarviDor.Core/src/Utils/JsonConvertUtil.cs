/*
 * JSON helpers over Newtonsoft.Json that turn failures into fallback values instead of exceptions.
 * Serializing returns an empty string on any error except a null argument. Deserializing returns
 * null on any error. Each error callback throws to abort the operation, and the surrounding catch
 * turns that into the fallback result.
 */
using Newtonsoft.Json;
using System;
using GarviDor.Core.Http;
using System.Globalization;

namespace GarviDor.Core.Utils
{
    public class JsonConvertUtil
    {
        public static string SerializeToString(object serializedObj)
        {
            if (serializedObj == null)
            {
                // A null argument is the only failure that reaches the caller; every later failure
                // is caught.
                throw new ArgumentNullException("引数がnullになっています");
            }

            var jsonString = "";
            try
            {
                jsonString = JsonConvert.SerializeObject(serializedObj, new JsonSerializerSettings
                    {
                        // 出力方法インデントなしにする
                        Formatting = Formatting.None 
                            // カルチャーセット
                        , Culture = new System.Globalization.CultureInfo("ja-JP"),

                        // サーバサイドに渡すプロパティがないときは、stopping 
                        MissingMemberHandling = MissingMemberHandling.Error,
                        
                        // ミスっているときに、呼ばれるイベント
                        Error = (o, err) =>
                            {
                                // Throwing inside the Error callback stops serialization at the
                                // first error. The catch below then leaves jsonString as "".
                                throw new Exception("不正な値でシリアライズしようとしています"); 
                            }                             
                    });
            }
            catch (Exception)
            {
            }

            return jsonString;
        }
        public static T DeserializeToObject<T>(string jsonString = "") where T : class
        {
            // The class constraint makes default(T) null. Malformed JSON, a type mismatch or any
            // error raised through the callback all return null.
            T response = default(T);

            try
            {
                response = JsonConvert.DeserializeObject<T>(jsonString,
                    new JsonSerializerSettings
                {
                    // サーバサイド用
                    StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,

                    //response に、ViewModel が求める model がない場合
                    Error = (o, err) =>
                        {
                            // 現行 DB だと、プロパティが DB に存在しないことがある
                            throw new Exception("invalid member");
                        }
                });
            }
            catch (Exception)
            {
            }
            
            return response;
        }

    }
}
