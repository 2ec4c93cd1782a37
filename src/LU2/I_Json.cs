/*
 * Contract for types that convert to and from LitJson JsonData.
 */
using LitJson;

namespace LU2
{
    public interface I_Json
    {
        JsonData ToJsonData();
        void LoadFromJson(JsonData jd);
    }
}
