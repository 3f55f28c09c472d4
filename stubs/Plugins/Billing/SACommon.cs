// Stand-in for Stan's Assets common types: SA.Common.Pattern.Singleton<T> (a plain static Instance,
// no scene object), SA.Common.Models.Result and SA.IOSNative.StoreKit.Product (type only).

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get { return _instance ?? (_instance = new T()); }
        }
    }
}

namespace SA.Common.Models
{
    public class Result
    {
        public Result(bool succeeded = true) { IsSucceeded = succeeded; }

        public bool IsSucceeded { get; private set; }
    }
}

namespace SA.IOSNative.StoreKit
{
    public class Product
    {
    }
}
