using System;
using System.Globalization;
using System.Linq;
using System.Net;
using VideoOS.Common.Integration.Rule;

namespace VideoOS.IO.Drivers
{
    /// <summary>
    /// ICPUtility
    /// ICP 서버 관련 유틸리티
    /// </summary>
    public static class ICPUtility
    {
        /// <summary>
        /// 윈도우 계정 여부 확인
        /// </summary>
        /// <param name="userName">사용자명</param>
        /// <returns>윈도우 계정 여부</returns>
        public static bool IsWindowsUser(string userName)
        {
            // Any backslash anywhere marks a domain account. A null name throws
            // NullReferenceException here instead of ArgumentNullException.
            return userName.Contains('\\');
        }

        /// <summary>
        /// NetworkCredential 객체 생성
        /// </summary>
        /// <param name="uri">URI</param>
        /// <param name="userName">사용자명</param>
        /// <param name="password">암호</param>
        /// <returns>NetworkCredential 객체</returns>
        /// <exception cref="ArgumentNullException">uri is null or userName is null or empty or password is null or empty</exception>
        public static ICredentials CreateCredentials(Uri uri, string userName, string password)
        {
            if (uri == null)
            {
                throw new ArgumentNullException("uri");
            }

            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentNullException("userName");
            }

            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentNullException("password");
            }

            ICredentials credentials;
            if (IsWindowsUser(userName))
            {
                // The text before the first backslash is the domain and the next part is the user.
                // With "A\B\C" the domain is A, the user is B, and C is dropped. With "A\" the
                // user is empty.
                var domainUserName = userName.Split('\\');
                credentials = new NetworkCredential(domainUserName[1], password, domainUserName[0]);
            }
            else
            {
                // Plain accounts are offered only as Basic authentication, and the cache hands
                // them out only for requests under this URI.
                var cache = new CredentialCache();
                cache.Add(uri, "Basic", new NetworkCredential(userName, password));
                credentials = cache;
            }

            return credentials;
        }

        /// <summary>
        /// 이벤트 발생 시간 메타데이터 생성
        /// </summary>
        /// <param name="time">DateTime 객체</param>
        /// <returns>EventMetaDataCollection 객체</returns>
        public static EventMetaDataCollection CreateTriggerTimeMetadata(DateTime time)
        {
            var metadata = new EventMetaDataCollection();
            // The round-trip "O" format keeps sub-second ticks and the Kind. UTC times end in "Z",
            // local times end in an offset such as "+09:00", and Unspecified times have no suffix.
            // The culture is fixed so the text parses the same on every machine.
            metadata.SetMetadataAsString(WellKnownMetaDataNames.DriverEventTimestamp, time.ToString("O", CultureInfo.InvariantCulture));

            return metadata;
        }
    }

    /// <summary>
    /// ICPErrorCodes
    /// ICP 연결 에러 코드
    /// </summary>
    public static class ICPErrorCodes
    {
        /// <value>로그온 에러 - 관리자 레벨 권한 필요</value>
        public const int LogOnErrorNoAdminAccess = 100;

        /// <value>로그온 에러 - 접근 권한 없음</value>
        public const int LogOnErrorNoAccess = 101;

        /// <value>로그온 에러 - 접근 가능한 레코딩 서버가 없음</value>
        public const int NoRecordersError = 102;
    }
}
