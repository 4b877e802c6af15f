/*
 * Tests the color helpers of QualenixColor (the ARGB-to-RGB byte order and the HSV conversions)
 * and ExceptionsHelper's flattening of an exception chain into a list of messages, including the
 * loader exceptions of a ReflectionTypeLoadException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using QualenixLib;
using QualenixLib.Utils;
using Xunit;

namespace QualenixLib.Tests
{
    public class QualenixLibTests
    {
        [Fact]
        public void ColorConversionsSwapBytesAndRoundTripHsv()
        {
            // Alpha is dropped and red and blue trade places: 0x7F112233 has R=0x11, G=0x22 and
            // B=0x33, which gives 0x332211.
            Assert.Equal(0x332211, QualenixColor.ArgbToRgb(0x7F112233));

            QualenixColor.HsvToRgb(0f, 1f, 1f, out float r, out float g, out float b);
            // Hue 0 at full saturation and value is pure red.
            Assert.Equal((1f, 0f, 0f), (r, g, b));

            QualenixColor.RgbToHsv(0.2f, 0.4f, 0.6f, out float h, out float s, out float v);
            QualenixColor.HsvToRgb(h, s, v, out r, out g, out b);
            // The round trip is compared to three decimal places, because float conversion is not
            // exact.
            Assert.Equal(0.2f, r, 3);
            Assert.Equal(0.4f, g, 3);
            Assert.Equal(0.6f, b, 3);
        }

        // The runtime leaves a null loader exception for each type that did load.
        [Fact]
        public void ExceptionChainSkipsTheNullLoaderExceptionsOfTypesThatLoaded()
        {
            var loader = new ReflectionTypeLoadException(new[] { typeof(string), null }, new Exception[] { null, new Exception("loader failed") }, "types");

            var errors = new List<string>();
            ExceptionsHelper.ParseExceptionChain(loader, ref errors);
            // Two entries result: the exception's own message, then the one non-null loader
            // exception.
            Assert.Equal(2, errors.Count);
            Assert.StartsWith("types", errors[0]);
            Assert.Equal("loader failed", errors[1]);
        }

        [Fact]
        public void ExceptionChainListsInnerAndLoaderExceptionsThenTheStack()
        {
            var loader = new ReflectionTypeLoadException(new Type[0], new Exception[] { new Exception("loader failed") }, "types");
            var ex = new InvalidOperationException("outer", loader);

            var errors = new List<string>();
            ExceptionsHelper.ParseExceptionChain(ex, ref errors);
            // The order is the outer message, then its inner ReflectionTypeLoadException, then
            // that exception's loader exception.
            Assert.Equal(3, errors.Count);
            Assert.Equal("outer", errors[0]);
            Assert.StartsWith("types", errors[1]);
            Assert.Equal("loader failed", errors[2]);

            // ExceptionToString starts with the messages in the same order, joined by
            // Environment.NewLine.
            Assert.StartsWith("outer" + Environment.NewLine + "types", ExceptionsHelper.ExceptionToString(ex));
        }
    }
}
