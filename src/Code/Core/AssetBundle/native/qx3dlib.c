/*
 * qx3dlib: the program's native XXTEA library, as CommonInterface.cs declares it with DllImport("qx3dlib").
 * The build (src/Assembly-CSharp.csproj, target BuildQx3dLib) compiles it with the machine's cc as libqx3dlib.so.
 *
 * XXTEA (Corrected Block TEA, Wheeler and Needham 1998) over 32-bit little-endian words, in the layout of the
 * common xxtea-c library: on encryption the data length is appended as one more word, so decryption gives back
 * exactly the bytes that were encrypted; the key is 16 bytes (a shorter key string is zero-padded).
 * The returned buffers are malloc'ed and freed by xxtea_free; NULL on error (empty or malformed input).
 * xxtea_encrypt2/xxtea_decrypt2 use the library's own key, the one the network messages are encrypted with.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define DELTA 0x9e3779b9u
#define MX (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (key[(p & 3) ^ e] ^ z))

static const char NET_KEY[] = "QX3D-net@xxtea!!";

static void encrypt_words(uint32_t *v, uint32_t n, const uint32_t *key)
{
    uint32_t y, z = v[n - 1], sum = 0, p, e, q = 6 + 52 / n;
    while (q-- > 0) {
        sum += DELTA;
        e = (sum >> 2) & 3;
        for (p = 0; p < n - 1; p++) {
            y = v[p + 1];
            z = v[p] += MX;
        }
        y = v[0];
        z = v[n - 1] += MX;
    }
}

static void decrypt_words(uint32_t *v, uint32_t n, const uint32_t *key)
{
    uint32_t y = v[0], z, p, e, q = 6 + 52 / n, sum = q * DELTA;
    while (sum != 0) {
        e = (sum >> 2) & 3;
        for (p = n - 1; p > 0; p--) {
            z = v[p - 1];
            y = v[p] -= MX;
        }
        z = v[n - 1];
        y = v[0] -= MX;
        sum -= DELTA;
    }
}

static void to_words(const uint8_t *b, size_t len, uint32_t *w)
{
    size_t i;
    for (i = 0; i < len; i++) {
        w[i >> 2] |= (uint32_t)b[i] << ((i & 3) << 3);
    }
}

static void to_bytes(const uint32_t *w, size_t len, uint8_t *b)
{
    size_t i;
    for (i = 0; i < len; i++) {
        b[i] = (uint8_t)(w[i >> 2] >> ((i & 3) << 3));
    }
}

static void make_key(const char *text, uint32_t key[4])
{
    uint8_t k[16] = {0};
    size_t len = text ? strlen(text) : 0;
    memcpy(k, text, len < 16 ? len : 16);
    memset(key, 0, 16);
    to_words(k, 16, key);
}

static void *encrypt(const uint8_t *data, int len, const char *key_text, int *out_len)
{
    uint32_t key[4], *v, n;
    uint8_t *out;
    if (out_len) *out_len = 0;
    if (data == NULL || len <= 0) return NULL;
    n = (uint32_t)((len + 3) / 4) + 1;
    v = (uint32_t *)calloc(n, sizeof(uint32_t));
    out = (uint8_t *)malloc((size_t)n * 4 + 1);
    if (v == NULL || out == NULL) { free(v); free(out); return NULL; }
    to_words(data, (size_t)len, v);
    v[n - 1] = (uint32_t)len;
    make_key(key_text, key);
    encrypt_words(v, n, key);
    to_bytes(v, (size_t)n * 4, out);
    out[n * 4] = 0;
    free(v);
    if (out_len) *out_len = (int)(n * 4);
    return out;
}

static void *decrypt(const uint8_t *data, int len, const char *key_text, int *out_len)
{
    uint32_t key[4], *v, n, m;
    uint8_t *out;
    if (out_len) *out_len = 0;
    if (data == NULL || len < 8 || (len & 3) != 0) return NULL;
    n = (uint32_t)len / 4;
    v = (uint32_t *)calloc(n, sizeof(uint32_t));
    if (v == NULL) return NULL;
    to_words(data, (size_t)len, v);
    make_key(key_text, key);
    decrypt_words(v, n, key);
    m = v[n - 1];
    if (m > (n - 1) * 4 || m + 3 < (n - 1) * 4 || m == 0) { free(v); return NULL; }
    out = (uint8_t *)malloc((size_t)m + 1);
    if (out == NULL) { free(v); return NULL; }
    to_bytes(v, m, out);
    out[m] = 0;
    free(v);
    if (out_len) *out_len = (int)m;
    return out;
}

void *xxtea_encrypt(const void *data, int len, const char *key, int *out_len)
{
    return encrypt((const uint8_t *)data, len, key, out_len);
}

void *xxtea_decrypt(const void *data, int len, const char *key, int *out_len)
{
    return decrypt((const uint8_t *)data, len, key, out_len);
}

void *xxtea_encrypt2(const void *data, int len, int *out_len)
{
    return encrypt((const uint8_t *)data, len, NET_KEY, out_len);
}

void *xxtea_decrypt2(const void *data, int len, int *out_len)
{
    return decrypt((const uint8_t *)data, len, NET_KEY, out_len);
}

void xxtea_free(void *ptr)
{
    free(ptr);
}
