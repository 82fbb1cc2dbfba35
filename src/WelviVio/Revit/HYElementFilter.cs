/*
 * Collects a document's elements by category or by class into new lists, and lists the names of
 * one class's elements in collector order. Each call runs a fresh collector over the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    public static class HYElementFilter
    {
        public static List<Element> GetElementByCategory(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfCategory(category).ToElements().ToList();
        }

        public static List<Element> GetElementByClass(Type type, Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(type).ToElements().ToList();
        }

        public static List<string> GetElementNameByClass(Type type, Document doc)
        {
            return GetElementByClass(type, doc).Select(e => e.Name).ToList();
        }
    }
}
