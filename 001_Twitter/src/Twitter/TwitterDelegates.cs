/*
 * Callback signatures reporting success for token requests and tweet posting.
 */
namespace Twitter {
	public delegate void RequestTokenCallback(bool success, RequestTokenResponse response);
	public delegate void AccessTokenCallback(bool success, AccessTokenResponse response);
	public delegate void PostTweetCallback(bool success);
}
