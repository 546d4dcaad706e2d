/*
 * Holds either a response or a fault, chosen by constructor; IsFault only checks Fault, so a null
 * fault reads as no fault.
 */
namespace Allabex.Esmv.Client.Clients
{
  public class EsmvHttpResponse<T1, T2>
  {
    public EsmvHttpResponse(T2 fault)
    {
      this.Fault = fault;
    }

    public EsmvHttpResponse(T1 response)
    {
      this.Response = response;
    }

    public T1? Response { get; set; }

    public T2? Fault { get; set; }

    /// <summary>
    /// Было ли получено сообщение об ошибке
    /// </summary>
    public bool IsFault => Fault is not null;
  }
}
