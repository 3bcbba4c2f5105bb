// Stands in for the Internet Reachability Verifier plugin: there is no network here, so the connection is never verified.
public partial class InternetReachabilityVerifier
{
    public enum Status
    {
        Offline,
        NetVerified
    }

    public static InternetReachabilityVerifier Instance { get; } = new InternetReachabilityVerifier();

    public Status status => Status.Offline;
}
