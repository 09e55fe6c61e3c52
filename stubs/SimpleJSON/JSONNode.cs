// Stand-in for SimpleJSON's JSONNode: Parse hands the text to System.Text.Json; ToString gives the parsed JSON back.
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonNode node;
        JSONNode(JsonNode node) { this.node = node; }

        public static JSONNode Parse(string aJSON) => new JSONNode(JsonNode.Parse(aJSON));
        public override string ToString() => node?.ToJsonString() ?? "null";
    }
}
