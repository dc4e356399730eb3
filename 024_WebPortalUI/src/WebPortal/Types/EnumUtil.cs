/*
 * Renders an enum as a JavaScript let statement whose object maps each member name to its integer
 * value. For example, enum { A = 1 } with name v gives let v = {"A":1};.
 */
using Microsoft.AspNetCore.Html;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace WebPortal.Types
{
    public static class EnumUtil<TEnum> where TEnum : Enum
    {
        public static HtmlString ToJS(string varName)
        {
            var items = Enum.GetValues(typeof(TEnum)).Cast<int>();
            var enumDict = items.ToDictionary(
                v => Enum.GetName(typeof(TEnum), v)
            );
            return new HtmlString($"let {varName} = {JsonConvert.SerializeObject(enumDict)};");
        }
    }
}
