using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Manager
{
    /// <summary>
    /// Codes are grouped by thousands: 1xxx auth, 2xxx payment, 3xxx remote data, 4xxx player data,
    /// 5xxx apps, 6xxx developer management, 7xxx location, 8xxx role, 9xxx leaderboard.
    /// </summary>
    public class SdkReturnCode
    {
        public const int SUCCESS                    = 0;                //OK
        /// <summary>
        /// 500 is the only code outside the thousand groups besides 0.
        /// </summary>
        public const int INTERNAL                   = 500;              //Lỗi không xác định ở server

        //############ Authentication error
        public const int AUTH_INVALID_TOKEN         = 1001;             //Token không hợp lệ
        public const int AUTH_EXPIRED_TOKEN         = 1002;             //Token hết hạn
        public const int AUTH_INVALID_CODE          = 1003;             //Code request account access token không hợp lệ
        public const int AUTH_PROVIDER_EXIST        = 1004;             //User đã link tài khoản đối tác 
        public const int AUTH_WRONG_USERNAME_OR_PASSWORD = 1005;        //Sai tên đăng nhập hoặc mật khẩu
        
        //############ Payment error
        public const int PAYMENT_INVALID_RECEIPT    = 2001;             //Receipt payment không hợp lệ
        
        //########### Remote data error
        public const int REMOTE_DATA_NOT_FOUND      = 3001;             //Remote data không tồn tại

        //########### PlayerData error
        public const int PLAYER_DATA_NOT_FOUND      = 4001;             //Player data with specific account not found
        public const int PLAYER_DATA_INVALID        = 4002;             //Player data invalid
        public const int PLAYER_DATA_CONFLICT       = 4003;             //Player data conflixt
        public const int PLAYER_DATA_SAVE_FAILED    = 4004;             //Save player data failed in database
        /// <summary>
        /// Player queries use the 41xx range, apart from the 400x player-data codes.
        /// </summary>
        public const int PLAYER_QUERY_INVALID       = 4101;             //Query player by nickname not valid

        //########### Developer error
        public static int APP_NOT_FOUND             = 5001;             //Can not detect any app belong to developer
        //######## Developer management error
        public const int DEVELOPER_NOT_FOUND        = 6001;             //Developer chưa đăng nhập
        public const int DEVELOPER_EXISTED          = 6002;             //Email developer đã tồn tại
        public const int DEVELOPER_WRONG_USERNAME_OR_PASSWORD = 6003;   //Sai tên đăng nhập hoặc mật khẩu developer
        public const int DEVELOPER_INVALID          = 6004;             //Developer không hợp lệ
        public const int DEVELOPER_MEMBER_INVALID   = 6005;             //ID member developer không hợp lệ
        public const int DEVELOPER_MEMBER_ADDED     = 6005;             //Member developer da ton tai
        public const int DEVELOPER_MEMBER_NOT_FOUND = 6005;             //Member developer khong ton tai

        //########### Location error
        public const int LOCATION_NOT_FOUND         = 7001;             //Location not found

        //########### Role error
        public const int ROLE_INVALID               = 8001;             //Role is invalid

        //########### Leaderboard error
        public const int LEADERBOARD_NOT_FOUND      = 9001;             //Leaderboard not exists
        public const int LEADERBOARD_INVALID        = 9002;             //Invalid leaderboard

    }
    /// <summary>
    /// Envelope for JSON of the form {"code": ..., "data": ...}. The caller picks the type of data.
    /// </summary>
    public class ServerResponse<T>
    {
        [JsonProperty("code")]
        public int code;
        [JsonProperty("data")]
        public  T data;
        /// <summary>
        /// Only code 0 counts as success. data is not checked and keeps its default when absent.
        /// </summary>
        public bool IsSuccess()
        {
            return code == SdkReturnCode.SUCCESS;
        }
    }
   
    

}
